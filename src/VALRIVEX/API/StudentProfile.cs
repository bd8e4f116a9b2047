/*
 * Looks up student data for a school system through SQL Server stored procedures and turns it into
 * ResponseStudentProfileBO replies. Each public method reads the connection string from the
 * "Setting" hashtable held in the current HTTP application state, runs one procedure with
 * SpParameters, and reads the @Rcode and @Rmessage output values once the procedure has run. It
 * then maps the returned tables, by position, into business-object lists and wraps them in a
 * one-element list of StudentProfileBO. The query methods keep their results in locals, so calls
 * share no data. Exceptions are caught and reported as response code "0" with the exception
 * message.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Dynamic;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Usually reached through _getInstance. Each query method makes a new CommandExecutor,
    /// parameter set and DataSet per call and writes nothing to the instance, so the single shared
    /// object carries no results from one request into the next.
    /// </summary>
    public class StudentProfile
    {
        /// <summary>
        /// Backing field for _getInstance. It stays null until the getter is first read and then
        /// holds the one instance for the rest of the process.
        /// </summary>
        static StudentProfile objectStudentProfile;
        /// <summary>
        /// The first read builds the instance and stores it in objectStudentProfile. Every later
        /// read returns that same object, so callers never need to construct StudentProfile
        /// themselves.
        /// </summary>
        public static StudentProfile _getInstance
        {
            get
            {
                // The null test is what limits creation to the first read. Once the field is set,
                // this branch is skipped.
                if (objectStudentProfile == null)
                {
                    objectStudentProfile = new StudentProfile();
                }
                return objectStudentProfile;
            }
        }
        /// <summary>
        /// Not filled by GetStudentProfile or GetStudentProfileNew, which build and return their
        /// own lists on each call.
        /// </summary>
        public List<StudentProfileList> objStudentProfileList { get; set; }
        /// <summary>
        /// Like objStudentProfileList, these properties are only set by outside callers. The
        /// methods below declare local lists with the same names, so assigning to these properties
        /// does not change what any method returns.
        /// </summary>
        public List<StudentDocuments> objStudentDocuments { get; set; }
        public List<SiblingList> objSiblingList { get; set; }
        public List<StudentFeeList> objStudentFeeList { get; set; }

        public List<StudentTransport> objStudentTransport { get; set; }

        public List<EventList> objEventList { get; set; }
        /// <summary>
        /// Loads one student's full profile with procedure SP_GETStudentListWithStudentId, keyed by
        /// StudentId and BranchId. It expects six result tables: profile, events, siblings,
        /// documents, transport and fees. Up to two more tables hold scholastic and co-scholastic
        /// marks as JSON strings. Every list in the reply is non-null, and is empty when its table
        /// has no rows. The co-scholastic JSON goes into AttendanceList. Compared with
        /// GetStudentProfileNew, this method also maps SRN, House, PEN, BusName, BusNo and
        /// RouteName from the profile table.
        /// </summary>
        public ResponseStudentProfileBO GetStudentProfile(StudentProfileBO objStudentProfileBO)
        {
            // ExecuteDataSet fills this empty DataSet in place. Everything below reads the tables
            // it adds, in the order the procedure returns them.
            DataSet dsStudent = new DataSet();
            String responseCode = "";
            String responseMessage = "";
            // Both mark strings start as "" rather than null. If table 6 or 7 is missing or has no
            // rows, the reply carries an empty string in that field.
            string ScholesticMarks = "";
            string CoScholesticMarks = "";
            ResponseStudentProfileBO objResponse = new ResponseStudentProfileBO();
            try
            {
                Hashtable htSettings;
                // The settings hashtable is read from application state on every call. If no
                // "Setting" entry exists, the "as" cast yields null, and indexing it on the next
                // line throws a NullReferenceException. The same happens when HttpContext.Current
                // is null, such as a call made outside a web request. The catch below reports
                // either case as code "0".
                htSettings = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objComm = new CommandExecutor(htSettings["ConnectionString"] as string, true);
                // These names label the result sets, but the mapping below reads Tables[0] to
                // Tables[7] by index. The procedure's result order is therefore what decides which
                // table lands in which list; renaming entries here changes nothing that is read.
                string[] tableNames = { "StudentMaster", "EventList", "Sibling", "document","Transport","Fee", "Scholestic" ,"CoScholestic"};
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                // Both keys are sent as Int32, so the StudentId and BranchId values on the request
                // object must fit that type. The procedure does the actual filtering.
                objPara.Add("@StudentId", System.Data.DbType.Int32, objStudentProfileBO.StudentId, System.Data.ParameterDirection.Input);
                objPara.Add("@BranchId", System.Data.DbType.Int32, objStudentProfileBO.BranchId, System.Data.ParameterDirection.Input);
                // The two output parameters start as empty strings and are only placeholders until
                // the procedure runs. Their values are fetched from objPara after ExecuteDataSet
                // returns, so reading them any earlier would give back the placeholders.
                objPara.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objPara.Add("@Rcode", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // A failure in the call, such as a connection error, a missing procedure or a SQL
                // error, throws here. It skips all mapping, so the response gets only the code "0"
                // and message set in the catch.
                objComm.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "SP_GETStudentListWithStudentId", dsStudent, tableNames, objPara);
                List<StudentProfileList> objStudentProfileList = new List<StudentProfileList>();
                // Convert.ToString turns a null output value into "", so a procedure that never
                // sets @Rcode or @Rmessage produces empty strings here rather than a null
                // reference.
                responseCode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));
                // All five lists are created before any table is read. A table with zero rows
                // therefore gives an empty list in the reply. GetStudentProfileNew gives null in
                // that case.
                List<SiblingList> objSiblingList = new List<SiblingList>();
                List<StudentDocuments> objStudentDocuments = new List<StudentDocuments>();
                List<EventList> objEventList = new List<EventList>();
                List<StudentTransport> objStudentTransport = new List<StudentTransport>();
                List<StudentFeeList> objStudentFeeList = new List<StudentFeeList>();
                // The DataSet was created at the top of this method, so this test only guards the
                // block. Missing tables show up instead as exceptions from the Tables indexer.
                if (dsStudent != null)
                {

                    // Tables 0 to 5 are indexed without checking Tables.Count. If the procedure
                    // returns fewer than six result sets, the indexer throws
                    // IndexOutOfRangeException. The catch reports that as code "0" with
                    // RecordCount 0, and no partial lists are returned.
                    if (dsStudent.Tables[0].Rows.Count > 0)
                    {
                        // One StudentProfileList is made per profile row. Convert.ToString turns a
                        // DBNull column into "". Convert.ToInt32 on a DBNull StudentMasterId
                        // throws InvalidCastException, which fails the whole call.
                        foreach (System.Data.DataRow dr in dsStudent.Tables[0].Rows)
                        {
                            // Three columns map to properties with different names: CountryName to
                            // Country, StateName to State and CityName to City. Every listed
                            // column must exist in table 0. A missing column makes the DataRow
                            // indexer throw ArgumentException, which the catch turns into code
                            // "0". The last six assignments, SRN through RouteName, appear only in
                            // this method.
                            objStudentProfileList.Add(new StudentProfileList
                            {
                                StudentMasterId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                EmailID = Convert.ToString(dr["EmailID"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                Country = Convert.ToString(dr["CountryName"]),
                                State = Convert.ToString(dr["StateName"]),
                                City = Convert.ToString(dr["CityName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                BankAccountNo = Convert.ToString(dr["BankAccountNo"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                FatherJobName = Convert.ToString(dr["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(dr["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(dr["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(dr["MotherMaxQualificationName"]),
                                AnniversaryDate = Convert.ToString(dr["AnniversaryDate"]),
                                AdmissionDate = Convert.ToString(dr["AdmissionDate"]),
                                SubjectList = Convert.ToString(dr["SubjectList"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                Session = Convert.ToString(dr["Session"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                Section = Convert.ToString(dr["Section"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                FeeGroupName = Convert.ToString(dr["FeeGroupName"]),
                                FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                Height = Convert.ToString(dr["Height"]),
                                Weight = Convert.ToString(dr["Weight"]),
                                BloodGroup = Convert.ToString(dr["BloodGroup"]),
                                EyeDisease = Convert.ToString(dr["EyeDisease"]),
                                SufferingAnyDisease = Convert.ToString(dr["SufferingAnyDisease"]),
                                AnyTypeAllergy = Convert.ToString(dr["AnyTypeAllergy"]),
                                AnyDisability = Convert.ToString(dr["AnyDisability"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                BranchAddressLine1 = Convert.ToString(dr["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(dr["BranchAddressLine2"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                BranchMobileNo = Convert.ToString(dr["BranchMobileNo"]),
                                BranchEmailId = Convert.ToString(dr["BranchEmailId"]),
                                SRN = Convert.ToString(dr["SRN"]),
                                House = Convert.ToString(dr["House"]),
                                PEN = Convert.ToString(dr["PEN"]),
                                BusName = Convert.ToString(dr["BusName"]),
                                BusNo = Convert.ToString(dr["BusNo"]),
                                RouteName = Convert.ToString(dr["RouteName"]),
                            });
                        }

                    }

                    // Table 1 becomes the event list. All four fields are kept as text, so a
                    // DBNull result or date column arrives as "".
                    if (dsStudent.Tables[1].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[1].Rows)
                        {
                            objEventList.Add(new EventList
                            {
                                GameName = Convert.ToString(dr["GameName"]),
                                AssignDate = Convert.ToString(dr["AssignDate"]),
                                Result = Convert.ToString(dr["Result"]),
                                OverAllResult = Convert.ToString(dr["OverAllResult"]),
                            });
                        }
                    }

                    // Table 2 becomes the sibling list. StudentMasterId is converted to int, so a
                    // null id in any sibling row throws and fails the whole profile request, not
                    // just the sibling list.
                    if (dsStudent.Tables[2].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[2].Rows)
                        {
                            objSiblingList.Add(new SiblingList
                            {
                                StudentMasterId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                            });
                        }
                    }
                    // Table 3 holds document name and path pairs. They are copied as strings
                    // without checking that the path points anywhere.
                    if (dsStudent.Tables[3].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[3].Rows)
                        {
                            objStudentDocuments.Add(new StudentDocuments
                            {
                                DocumentName = Convert.ToString(dr["DocumentName"]),
                                DocumentPath = Convert.ToString(dr["DocumentPath"]),
                            });
                        }
                    }
                    // Table 4 becomes the transport list. The fees and RoundNo are also kept as
                    // strings, so any number formatting comes from Convert.ToString on the
                    // column's own type.
                    if (dsStudent.Tables[4].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[4].Rows)
                        {
                            objStudentTransport.Add(new StudentTransport
                            {
                                RouteName = Convert.ToString(dr["RouteName"]),
                                TerminalName = Convert.ToString(dr["TerminalName"]),
                                TransportName = Convert.ToString(dr["TransportName"]),
                                RouteFee = Convert.ToString(dr["RouteFee"]),
                                TerminalFee = Convert.ToString(dr["TerminalFee"]),
                                ShiftName = Convert.ToString(dr["ShiftName"]),
                                RoundNo = Convert.ToString(dr["RoundNo"]),
                                DriverName = Convert.ToString(dr["DriverName"]),
                                DriverContactNo = Convert.ToString(dr["DriverContactNo"]),
                                HelperName = Convert.ToString(dr["HelperName"]),
                                HelperContactNo = Convert.ToString(dr["HelperContactNo"]),
                            });
                        }
                    }
                    // Table 5 becomes the fee history. Studentid and Receiptno go through
                    // Convert.ToInt32, so a DBNull receipt number throws, and a value beyond Int32
                    // range throws OverflowException. The amount columns stay strings exactly as
                    // converted.
                    if (dsStudent.Tables[5].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[5].Rows)
                        {
                            objStudentFeeList.Add(new StudentFeeList
                            {
                                Studentid = Convert.ToInt32(dr["Studentid"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                FeeGroup = Convert.ToString(dr["FeeGroup"]),
                                Receiptno = Convert.ToInt32(dr["Receiptno"]),
                                GrossPayable = Convert.ToString(dr["GrossPayable"]),
                                Concession = Convert.ToString(dr["Concession"]),
                                DirectDiscount = Convert.ToString(dr["DirectDiscount"]),
                                NetPayable = Convert.ToString(dr["NetPayable"]),
                                Paid = Convert.ToString(dr["Paid"]),
                                Balalnce = Convert.ToString(dr["Balalnce"]),
                            });
                        }
                    }


                    // Unlike tables 0 to 5, the marks tables are checked against Tables.Count, so
                    // a procedure returning only six result sets still succeeds. The whole
                    // DataTable is serialized with Newtonsoft.Json into an array of row objects
                    // keyed by column name. For example, two rows with columns A and B give
                    // [{"A":..,"B":..},{"A":..,"B":..}].
                    if (dsStudent.Tables.Count > 6 && dsStudent.Tables[6].Rows.Count > 0)
                    {

                        ScholesticMarks = Newtonsoft.Json.JsonConvert.SerializeObject(dsStudent.Tables[6]);

                    }

                    // This is the same guarded serialization for the co-scholastic table at index
                    // 7. When it is absent or empty, CoScholesticMarks stays "".
                    if (dsStudent.Tables.Count > 7 && dsStudent.Tables[7].Rows.Count > 0)
                    {

                        CoScholesticMarks = Newtonsoft.Json.JsonConvert.SerializeObject(dsStudent.Tables[7]);

                    }
                    // The reply always wraps exactly one StudentProfileBO in a list, whatever the
                    // number of profile rows.
                    List<StudentProfileBO> responseobject = new List<StudentProfileBO>();
                    // Here the co-scholastic JSON is stored in AttendanceList, and the
                    // CoScholesticMarks property is left unset. A caller of this method reads the
                    // co-scholastic marks from AttendanceList, whereas GetStudentProfileNew fills
                    // CoScholesticMarks instead.
                    responseobject.Add(new StudentProfileBO()
                    {
                        ScholesticMarks = ScholesticMarks,
                        StudentProfileList = objStudentProfileList,
                        StudentDocuments = objStudentDocuments,
                        SiblingList = objSiblingList,
                        StudentFeeList = objStudentFeeList,
                        StudentTransport = objStudentTransport,
                        EventList = objEventList,
                        AttendanceList = CoScholesticMarks,
                    });
                    // The response fields are assigned only after every table has mapped without
                    // error. If an exception occurs earlier, the catch sets code, message and
                    // RecordCount but leaves responseObject unassigned.
                    objResponse.responseCode = responseCode;
                    // RecordCount counts only the rows in the profile table. For example, one
                    // student with three siblings and five fee rows gives RecordCount 1.
                    objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                    objResponse.responseObject = responseobject;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the try block, whether from settings, the database, a missing
                // table or column, or a failed conversion, ends up here. The caller sees code "0"
                // and the exception text in place of the procedure's own code and message.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            // The reply is returned on success and on failure alike. Callers must check
            // responseCode rather than expect an exception.
            return objResponse;
        }
        /// <summary>
        /// Calls the same procedure with the same parameters and table layout as GetStudentProfile,
        /// with three differences. The profile mapping stops at BranchEmailId. Lists whose table
        /// has no rows are returned as null. The co-scholastic JSON goes into CoScholesticMarks
        /// rather than AttendanceList.
        /// </summary>
        public ResponseStudentProfileBO GetStudentProfileNew(StudentProfileBO objStudentProfileBO)
        {
            DataSet dsStudent = new DataSet();
            String responseCode = "";
            String responseMessage = "";
            string ScholesticMarks = "";
            string CoScholesticMarks = "";
            ResponseStudentProfileBO objResponse = new ResponseStudentProfileBO();
            try
            {
                Hashtable htSettings;
                // Settings are read per call, as in GetStudentProfile, and fail in the same ways,
                // which the catch turns into code "0".
                htSettings = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objComm = new CommandExecutor(htSettings["ConnectionString"] as string, true);
                string[] tableNames = { "StudentMaster", "EventList", "Sibling", "document", "Transport", "Fee", "Scholestic", "CoScholestic" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@StudentId", System.Data.DbType.Int32, objStudentProfileBO.StudentId, System.Data.ParameterDirection.Input);
                objPara.Add("@BranchId", System.Data.DbType.Int32, objStudentProfileBO.BranchId, System.Data.ParameterDirection.Input);
                objPara.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objPara.Add("@Rcode", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // If the call throws, mapping is skipped and only the catch fields are set on the
                // response.
                objComm.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "SP_GETStudentListWithStudentId", dsStudent, tableNames, objPara);
                // Only the profile list is created unconditionally here. The other lists are
                // created inside their "rows > 0" blocks, so a result set with no rows leaves that
                // list null.
                List<StudentProfileList> objStudentProfileList = new List<StudentProfileList>();
                // The output values are read after the procedure has run. Null values become ""
                // through Convert.ToString.
                responseCode = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                responseMessage = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));

                if (dsStudent != null)
                {

                    // As in GetStudentProfile, tables 0 to 5 are indexed directly. Fewer than six
                    // result sets throw IndexOutOfRangeException into the catch.
                    if (dsStudent.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[0].Rows)
                        {
                            // This mapping reads the same columns as GetStudentProfile up to
                            // BranchEmailId but does not read SRN, House, PEN, BusName, BusNo or
                            // RouteName. Those properties keep their defaults, and the procedure
                            // does not need to return those columns for this method to succeed.
                            objStudentProfileList.Add(new StudentProfileList
                            {
                                StudentMasterId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                EmailID = Convert.ToString(dr["EmailID"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                Country = Convert.ToString(dr["CountryName"]),
                                State = Convert.ToString(dr["StateName"]),
                                City = Convert.ToString(dr["CityName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                LandlineNo = Convert.ToString(dr["LandlineNo"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                BankAccountNo = Convert.ToString(dr["BankAccountNo"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                FatherJobName = Convert.ToString(dr["FatherJobName"]),
                                FatherMaxQualificationName = Convert.ToString(dr["FatherMaxQualificationName"]),
                                MotherJobName = Convert.ToString(dr["MotherJobName"]),
                                MotherMaxQualificationName = Convert.ToString(dr["MotherMaxQualificationName"]),
                                AnniversaryDate = Convert.ToString(dr["AnniversaryDate"]),
                                AdmissionDate = Convert.ToString(dr["AdmissionDate"]),
                                SubjectList = Convert.ToString(dr["SubjectList"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                Session = Convert.ToString(dr["Session"]),
                                DOB = Convert.ToString(dr["DOB"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                Section = Convert.ToString(dr["Section"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                FeeGroupName = Convert.ToString(dr["FeeGroupName"]),
                                FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                Height = Convert.ToString(dr["Height"]),
                                Weight = Convert.ToString(dr["Weight"]),
                                BloodGroup = Convert.ToString(dr["BloodGroup"]),
                                EyeDisease = Convert.ToString(dr["EyeDisease"]),
                                SufferingAnyDisease = Convert.ToString(dr["SufferingAnyDisease"]),
                                AnyTypeAllergy = Convert.ToString(dr["AnyTypeAllergy"]),
                                AnyDisability = Convert.ToString(dr["AnyDisability"]),
                                BranchLogo = Convert.ToString(dr["BranchLogo"]),
                                BranchAddressLine1 = Convert.ToString(dr["BranchAddressLine1"]),
                                BranchAddressLine2 = Convert.ToString(dr["BranchAddressLine2"]),
                                AffiliationNo = Convert.ToString(dr["AffiliationNo"]),
                                BranchMobileNo = Convert.ToString(dr["BranchMobileNo"]),
                                BranchEmailId = Convert.ToString(dr["BranchEmailId"]),
                            });
                        }

                    }

                    // Callers of this method must be ready for null in any of these five lists.
                    // The profile list is always present, but it is empty when table 0 has no
                    // rows.
                    List<EventList> objEventList = null;
                    List<SiblingList> objSiblingList = null;
                    List<StudentDocuments> objStudentDocuments = null;
                    List<StudentTransport> objStudentTransport = null;
                    List<StudentFeeList> objStudentFeeList = null;
                    if (dsStudent.Tables[1].Rows.Count > 0)
                    {
                        objEventList = new List<EventList>();
                        foreach (System.Data.DataRow dr in dsStudent.Tables[1].Rows)
                        {
                            objEventList.Add(new EventList
                            {
                                GameName = Convert.ToString(dr["GameName"]),
                                AssignDate = Convert.ToString(dr["AssignDate"]),
                                Result = Convert.ToString(dr["Result"]),
                                OverAllResult = Convert.ToString(dr["OverAllResult"]),
                            });
                        }
                    }

                    if (dsStudent.Tables[2].Rows.Count > 0)
                    {
                        objSiblingList = new List<SiblingList>();
                        foreach (System.Data.DataRow dr in dsStudent.Tables[2].Rows)
                        {
                            // A null StudentMasterId in a sibling row throws InvalidCastException
                            // and fails the whole call, as in GetStudentProfile.
                            objSiblingList.Add(new SiblingList
                            {
                                StudentMasterId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                            });
                        }
                    }
                    if (dsStudent.Tables[3].Rows.Count > 0)
                    {
                        objStudentDocuments = new List<StudentDocuments>();
                        foreach (System.Data.DataRow dr in dsStudent.Tables[3].Rows)
                        {
                            objStudentDocuments.Add(new StudentDocuments
                            {
                                DocumentName = Convert.ToString(dr["DocumentName"]),
                                DocumentPath = Convert.ToString(dr["DocumentPath"]),
                            });
                        }
                    }
                    if (dsStudent.Tables[4].Rows.Count > 0)
                    {
                        objStudentTransport = new List<StudentTransport>();
                        foreach (System.Data.DataRow dr in dsStudent.Tables[4].Rows)
                        {
                            objStudentTransport.Add(new StudentTransport
                            {
                                RouteName = Convert.ToString(dr["RouteName"]),
                                TerminalName = Convert.ToString(dr["TerminalName"]),
                                TransportName = Convert.ToString(dr["TransportName"]),
                                RouteFee = Convert.ToString(dr["RouteFee"]),
                                TerminalFee = Convert.ToString(dr["TerminalFee"]),
                                ShiftName = Convert.ToString(dr["ShiftName"]),
                                RoundNo = Convert.ToString(dr["RoundNo"]),
                                DriverName = Convert.ToString(dr["DriverName"]),
                                DriverContactNo = Convert.ToString(dr["DriverContactNo"]),
                                HelperName = Convert.ToString(dr["HelperName"]),
                                HelperContactNo = Convert.ToString(dr["HelperContactNo"]),
                            });
                        }
                    }
                    if (dsStudent.Tables[5].Rows.Count > 0)
                    {
                        objStudentFeeList = new List<StudentFeeList>();
                        foreach (System.Data.DataRow dr in dsStudent.Tables[5].Rows)
                        {
                            // Studentid and Receiptno must be non-null and within Int32 range, or
                            // the whole call fails through the catch.
                            objStudentFeeList.Add(new StudentFeeList
                            {
                                Studentid = Convert.ToInt32(dr["Studentid"]),
                                PaidDate = Convert.ToString(dr["PaidDate"]),
                                FeeGroup = Convert.ToString(dr["FeeGroup"]),
                                Receiptno = Convert.ToInt32(dr["Receiptno"]),
                                GrossPayable = Convert.ToString(dr["GrossPayable"]),
                                Concession = Convert.ToString(dr["Concession"]),
                                DirectDiscount = Convert.ToString(dr["DirectDiscount"]),
                                NetPayable = Convert.ToString(dr["NetPayable"]),
                                Paid = Convert.ToString(dr["Paid"]),
                                Balalnce = Convert.ToString(dr["Balalnce"]),
                            });
                        }
                    }

                    // These tables are guarded by Tables.Count, so a reply with only six result
                    // sets leaves both mark strings as "".
                    if (dsStudent.Tables.Count > 6 && dsStudent.Tables[6].Rows.Count > 0)
                    {
                        ScholesticMarks = Newtonsoft.Json.JsonConvert.SerializeObject(dsStudent.Tables[6]);
                    }

                    if (dsStudent.Tables.Count > 7 && dsStudent.Tables[7].Rows.Count > 0)
                    {
                        CoScholesticMarks = Newtonsoft.Json.JsonConvert.SerializeObject(dsStudent.Tables[7]);
                    }

                    List<StudentProfileBO> responseobject = new List<StudentProfileBO>();
                    // Both mark strings get their own properties here, and AttendanceList is left
                    // unset. Code that moves between the two profile methods has to read the
                    // co-scholastic marks from a different property.
                    responseobject.Add(new StudentProfileBO()
                    {
                        ScholesticMarks = ScholesticMarks,
                        CoScholesticMarks = CoScholesticMarks,
                        StudentProfileList = objStudentProfileList,
                        StudentDocuments = objStudentDocuments,
                        SiblingList = objSiblingList,
                        StudentFeeList = objStudentFeeList,
                        StudentTransport = objStudentTransport,
                        EventList = objEventList,
                    });
                    // As in GetStudentProfile, these are assigned only when all mapping succeeded.
                    // RecordCount is the profile row count alone.
                    objResponse.responseCode = responseCode;
                    objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                    objResponse.responseObject = responseobject;
                    objResponse.responseMessage = responseMessage;
                }
            }
            catch (Exception ex)
            {
                // The catch sets the same three fields as in GetStudentProfile. responseObject is
                // not assigned.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }

        /// <summary>
        /// Like the list properties above, this is not written by the autocomplete methods. Each of
        /// them fills a local list of the same name and returns it inside the reply.
        /// </summary>
        public List<StudentNameandId> objStudentNameandId { get; set; }

        /// <summary>
        /// Looks up name suggestions through GetAutoCompleteStudentNameandId, filtered by name
        /// text, branch, school and class. On rows it returns one StudentProfileBO whose
        /// StudentNameandId list holds StudentId and StudentName pairs. With zero rows it replaces
        /// the procedure's code and message with "0" and "Record not exist", sets responseObject to
        /// null and sets RecordCount to 0.
        /// </summary>
        public ResponseStudentProfileBO GetAutoCompleteStudentNameAndId(StudentProfileBO objStudentProfileBO)
        {
            DataSet dsStudent = new DataSet();
            String responseCode1 = "";
            String responseMessage1 = "";
            ResponseStudentProfileBO objResponse = new ResponseStudentProfileBO();
            try
            {
                Hashtable htSettings;
                htSettings = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objComm = new CommandExecutor(htSettings["ConnectionString"] as string, true);
                string[] tableNames = { "StudentMaster" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                // StudentName is passed as @Name. How it is matched against student names, as a
                // prefix or a substring, is decided inside the procedure.
                objPara.Add("@Name", System.Data.DbType.String, objStudentProfileBO.StudentName, System.Data.ParameterDirection.Input);
                objPara.Add("@BranchId", System.Data.DbType.Int32, objStudentProfileBO.BranchId, System.Data.ParameterDirection.Input);
                objPara.Add("@SchoolId", System.Data.DbType.Int32, objStudentProfileBO.SchoolId, System.Data.ParameterDirection.Input);
                objPara.Add("@ClassId", System.Data.DbType.Int32, objStudentProfileBO.ClassId, System.Data.ParameterDirection.Input);
                objPara.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objPara.Add("@Rcode", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Only Tables[0] is read after this call. If the procedure returns no result set
                // at all, the indexer throws and the catch reports code "0".
                objComm.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetAutoCompleteStudentNameandId", dsStudent, tableNames, objPara);
                List<StudentNameandId> objStudentNameandId = new List<StudentNameandId>();
                // These values are used only when rows come back. The empty-result branch
                // overwrites them.
                responseCode1 = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                responseMessage1 = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));

                if (dsStudent != null)
                {

                    // The row count decides between the list reply and the "Record not exist"
                    // reply. It is also copied into RecordCount.
                    if (dsStudent.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[0].Rows)
                        {
                            // Only StudentId and StudentName are read. Any other columns the
                            // procedure returns are ignored, and a DBNull StudentId throws
                            // InvalidCastException into the catch.
                            objStudentNameandId.Add(new StudentNameandId
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),

                            });
                        }
                        // Suggestions are wrapped in a single StudentProfileBO, so callers read
                        // responseObject[0].StudentNameandId.
                        List<StudentProfileBO> responseobject = new List<StudentProfileBO>();
                        responseobject.Add(new StudentProfileBO()
                        {
                            StudentNameandId = objStudentNameandId,
                        });
                        // On success the procedure's own @Rcode and @Rmessage are passed through
                        // unchanged.
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = responseobject;
                        objResponse.responseMessage = responseMessage1;

                    }
                    else
                    {
                        // With an empty result, the code "0" and fixed text replace whatever the
                        // procedure returned in @Rcode and @Rmessage. A caller therefore cannot
                        // tell an empty match from a reported error by the code alone.
                        responseCode1 = "0";
                        responseMessage1 = "Record not exist";
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = null;
                        objResponse.responseMessage = responseMessage1;
                    }
                }
                else
                {
                    responseCode1 = "0";
                    responseMessage1 = "Student record table not found";
                    objResponse.responseCode = responseCode1;
                    objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                    objResponse.responseObject = null;
                    objResponse.responseMessage = responseMessage1;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from settings, the database or conversions become code "0" with the
                // exception message. responseObject is left unassigned here, while the no-rows
                // branch sets it to null explicitly.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }

        /// <summary>
        /// Follows the same steps and replies as GetAutoCompleteStudentNameAndId but runs
        /// GetAutoCompleteStudentNameandIdHostelNo. It sends the same four inputs and reads the
        /// same StudentId and StudentName columns.
        /// </summary>
        public ResponseStudentProfileBO GetAutoCompleteStudentNameAndIdHostelNo(StudentProfileBO objStudentProfileBO)
        {
            DataSet dsStudent = new DataSet();
            String responseCode1 = "";
            String responseMessage1 = "";
            ResponseStudentProfileBO objResponse = new ResponseStudentProfileBO();
            try
            {
                Hashtable htSettings;
                htSettings = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objComm = new CommandExecutor(htSettings["ConnectionString"] as string, true);
                string[] tableNames = { "StudentMaster" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@Name", System.Data.DbType.String, objStudentProfileBO.StudentName, System.Data.ParameterDirection.Input);
                objPara.Add("@BranchId", System.Data.DbType.Int32, objStudentProfileBO.BranchId, System.Data.ParameterDirection.Input);
                objPara.Add("@SchoolId", System.Data.DbType.Int32, objStudentProfileBO.SchoolId, System.Data.ParameterDirection.Input);
                objPara.Add("@ClassId", System.Data.DbType.Int32, objStudentProfileBO.ClassId, System.Data.ParameterDirection.Input);
                objPara.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objPara.Add("@Rcode", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Only the procedure name differs from GetAutoCompleteStudentNameAndId, so any
                // difference in which students match comes from this procedure.
                objComm.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetAutoCompleteStudentNameandIdHostelNo", dsStudent, tableNames, objPara);
                List<StudentNameandId> objStudentNameandId = new List<StudentNameandId>();
                responseCode1 = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                responseMessage1 = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));

                if (dsStudent != null)
                {

                    if (dsStudent.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[0].Rows)
                        {
                            // The result table must provide StudentId and StudentName columns. A
                            // missing column throws ArgumentException and the catch reports code
                            // "0".
                            objStudentNameandId.Add(new StudentNameandId
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),

                            });
                        }
                        List<StudentProfileBO> responseobject = new List<StudentProfileBO>();
                        responseobject.Add(new StudentProfileBO()
                        {
                            StudentNameandId = objStudentNameandId,
                        });
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = responseobject;
                        objResponse.responseMessage = responseMessage1;

                    }
                    else
                    {
                        // An empty result gets code "0" and "Record not exist", overriding the
                        // procedure's output values, with responseObject null and RecordCount 0.
                        responseCode1 = "0";
                        responseMessage1 = "Record not exist";
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = null;
                        objResponse.responseMessage = responseMessage1;
                    }
                }
                else
                {
                    responseCode1 = "0";
                    responseMessage1 = "Student record table not found";
                    objResponse.responseCode = responseCode1;
                    objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                    objResponse.responseObject = null;
                    objResponse.responseMessage = responseMessage1;
                }
            }
            catch (Exception ex)
            {
                // Failures get code "0" and the exception message, and responseObject is left
                // unassigned.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }

        /// <summary>
        /// Returns StudentId and StudentName suggestions from a procedure in the hostel schema. It
        /// takes the same four inputs and gives the same success, empty and error replies as
        /// GetAutoCompleteStudentNameAndId.
        /// </summary>
        public ResponseStudentProfileBO GetAutoCompleteHostelStudentNameAndId(StudentProfileBO objStudentProfileBO)
        {
            DataSet dsStudent = new DataSet();
            String responseCode1 = "";
            String responseMessage1 = "";
            ResponseStudentProfileBO objResponse = new ResponseStudentProfileBO();
            try
            {
                Hashtable htSettings;
                htSettings = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objComm = new CommandExecutor(htSettings["ConnectionString"] as string, true);
                string[] tableNames = { "StudentMaster" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@Name", System.Data.DbType.String, objStudentProfileBO.StudentName, System.Data.ParameterDirection.Input);
                objPara.Add("@BranchId", System.Data.DbType.Int32, objStudentProfileBO.BranchId, System.Data.ParameterDirection.Input);
                objPara.Add("@SchoolId", System.Data.DbType.Int32, objStudentProfileBO.SchoolId, System.Data.ParameterDirection.Input);
                objPara.Add("@ClassId", System.Data.DbType.Int32, objStudentProfileBO.ClassId, System.Data.ParameterDirection.Input);
                objPara.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objPara.Add("@Rcode", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // The procedure name is schema-qualified and bracketed, so it is resolved in the
                // hostel schema rather than the connection's default schema.
                objComm.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "[hostel].[GetAutoCompleteHostelStudentNameandId]", dsStudent, tableNames, objPara);
                List<StudentNameandId> objStudentNameandId = new List<StudentNameandId>();
                responseCode1 = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                responseMessage1 = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));

                if (dsStudent != null)
                {

                    if (dsStudent.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[0].Rows)
                        {
                            // Only StudentId and StudentName are read. StudentId must be non-null
                            // and convertible to Int32.
                            objStudentNameandId.Add(new StudentNameandId
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),

                            });
                        }
                        List<StudentProfileBO> responseobject = new List<StudentProfileBO>();
                        responseobject.Add(new StudentProfileBO()
                        {
                            StudentNameandId = objStudentNameandId,
                        });
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = responseobject;
                        objResponse.responseMessage = responseMessage1;

                    }
                    else
                    {
                        // With zero rows, the reply carries code "0", "Record not exist", a null
                        // responseObject and RecordCount 0.
                        responseCode1 = "0";
                        responseMessage1 = "Record not exist";
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = null;
                        objResponse.responseMessage = responseMessage1;
                    }
                }
                else
                {
                    responseCode1 = "0";
                    responseMessage1 = "Student record table not found";
                    objResponse.responseCode = responseCode1;
                    objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                    objResponse.responseObject = null;
                    objResponse.responseMessage = responseMessage1;
                }
            }
            catch (Exception ex)
            {
                // Exceptions give code "0" with the exception message, as in the other lookups.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }

        /// <summary>
        /// Runs GetAnotherAutoCompleteStudentNameandId with name, branch and school only; no
        /// ClassId is sent, so class does not narrow the search from this side. Each suggestion
        /// also carries admission number, father's name, first address line, section and class
        /// name. The empty and error replies are the same as in the other lookups.
        /// </summary>
        public ResponseStudentProfileBO GetAnotherAutoCompleteStudentNameAndId(StudentProfileBO objStudentProfileBO)
        {
            DataSet dsStudent = new DataSet();
            String responseCode1 = "";
            String responseMessage1 = "";
            ResponseStudentProfileBO objResponse = new ResponseStudentProfileBO();
            try
            {
                Hashtable htSettings;
                htSettings = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objComm = new CommandExecutor(htSettings["ConnectionString"] as string, true);
                string[] tableNames = { "StudentMaster" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@Name", System.Data.DbType.String, objStudentProfileBO.StudentName, System.Data.ParameterDirection.Input);
                objPara.Add("@BranchId", System.Data.DbType.Int32, objStudentProfileBO.BranchId, System.Data.ParameterDirection.Input);
                // The parameter list ends at @SchoolId. If the procedure requires @ClassId, the
                // call fails and the catch returns code "0".
                objPara.Add("@SchoolId", System.Data.DbType.Int32, objStudentProfileBO.SchoolId, System.Data.ParameterDirection.Input);
                objPara.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objPara.Add("@Rcode", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objComm.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetAnotherAutoCompleteStudentNameandId", dsStudent, tableNames, objPara);
                List<StudentNameandId> objStudentNameandId = new List<StudentNameandId>();
                responseCode1 = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                responseMessage1 = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));

                if (dsStudent != null)
                {

                    if (dsStudent.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[0].Rows)
                        {
                            // The AdmissionNumber column fills the AdmissionNo property. All seven
                            // columns must be present. Text columns holding DBNull become "",
                            // while a null StudentId throws.
                            objStudentNameandId.Add(new StudentNameandId
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                SectionName = Convert.ToString(dr["SectionName"]),
                                ClassMasterName = Convert.ToString(dr["ClassMasterName"]),


                            });
                        }
                        List<StudentProfileBO> responseobject = new List<StudentProfileBO>();
                        responseobject.Add(new StudentProfileBO()
                        {
                            StudentNameandId = objStudentNameandId,
                        });
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = responseobject;
                        objResponse.responseMessage = responseMessage1;

                    }
                    else
                    {
                        // Zero rows replace the procedure's code and message with "0" and "Record
                        // not exist", and responseObject is set to null.
                        responseCode1 = "0";
                        responseMessage1 = "Record not exist";
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = null;
                        objResponse.responseMessage = responseMessage1;
                    }
                }
                else
                {
                    responseCode1 = "0";
                    responseMessage1 = "Student record table not found";
                    objResponse.responseCode = responseCode1;
                    objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                    objResponse.responseObject = null;
                    objResponse.responseMessage = responseMessage1;
                }
            }
            catch (Exception ex)
            {
                // Failures get code "0" with the exception message, and responseObject stays
                // unassigned.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }


        /// <summary>
        /// Runs procedure GetAutoCompleteAllNameandId with name, branch, school and class. Each
        /// suggestion carries StudentId, StudentName and the Flag column as text. The empty-result
        /// reply matches the other lookups, but its fallback branch uses the message "Record table
        /// not found".
        /// </summary>
        public ResponseStudentProfileBO GetAnotherAutoCompleteAllNameAndId(StudentProfileBO objStudentProfileBO)
        {
            DataSet dsStudent = new DataSet();
            String responseCode1 = "";
            String responseMessage1 = "";
            ResponseStudentProfileBO objResponse = new ResponseStudentProfileBO();
            try
            {
                Hashtable htSettings;
                htSettings = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objComm = new CommandExecutor(htSettings["ConnectionString"] as string, true);
                string[] tableNames = { "StudentMaster" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@Name", System.Data.DbType.String, objStudentProfileBO.StudentName, System.Data.ParameterDirection.Input);
                objPara.Add("@BranchId", System.Data.DbType.Int32, objStudentProfileBO.BranchId, System.Data.ParameterDirection.Input);
                objPara.Add("@SchoolId", System.Data.DbType.Int32, objStudentProfileBO.SchoolId, System.Data.ParameterDirection.Input);
                objPara.Add("@ClassId", System.Data.DbType.Int32, objStudentProfileBO.ClassId, System.Data.ParameterDirection.Input);
                objPara.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objPara.Add("@Rcode", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // The procedure called is GetAutoCompleteAllNameandId, so the rows and the meaning
                // of Flag come from it rather than from the procedure used by
                // GetAnotherAutoCompleteStudentNameAndId.
                objComm.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetAutoCompleteAllNameandId", dsStudent, tableNames, objPara);
                List<StudentNameandId> objStudentNameandId = new List<StudentNameandId>();
                responseCode1 = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                responseMessage1 = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));

                if (dsStudent != null)
                {

                    if (dsStudent.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[0].Rows)
                        {
                            // Flag is copied as a string, so a DBNull flag arrives as "".
                            // StudentId must still be a non-null integer or the whole call fails.
                            objStudentNameandId.Add(new StudentNameandId
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                Flag = Convert.ToString(dr["Flag"]),
                            });
                        }
                        List<StudentProfileBO> responseobject = new List<StudentProfileBO>();
                        responseobject.Add(new StudentProfileBO()
                        {
                            StudentNameandId = objStudentNameandId,
                        });
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = responseobject;
                        objResponse.responseMessage = responseMessage1;

                    }
                    else
                    {
                        // With zero rows, the reply carries code "0", "Record not exist", a null
                        // responseObject and RecordCount 0.
                        responseCode1 = "0";
                        responseMessage1 = "Record not exist";
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = null;
                        objResponse.responseMessage = responseMessage1;
                    }
                }
                else
                {
                    responseCode1 = "0";
                    responseMessage1 = "Record table not found";
                    objResponse.responseCode = responseCode1;
                    objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                    objResponse.responseObject = null;
                    objResponse.responseMessage = responseMessage1;
                }
            }
            catch (Exception ex)
            {
                // Exceptions give code "0" and the exception message.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            return objResponse;
        }

        /// <summary>
        /// Returns name suggestions keyed by the ACID column instead of StudentId, using procedure
        /// GetAutoCompleteStudentNameandACId with the same four inputs as
        /// GetAutoCompleteStudentNameAndId. The success, empty and error replies follow the same
        /// pattern.
        /// </summary>
        public ResponseStudentProfileBO GetAutoCompleteStudentNameAndACId(StudentProfileBO objStudentProfileBO)
        {
            DataSet dsStudent = new DataSet();
            String responseCode1 = "";
            String responseMessage1 = "";
            ResponseStudentProfileBO objResponse = new ResponseStudentProfileBO();
            try
            {
                Hashtable htSettings;
                htSettings = HttpContext.Current.Application["Setting"] as Hashtable;
                CommandExecutor objComm = new CommandExecutor(htSettings["ConnectionString"] as string, true);
                string[] tableNames = { "StudentMaster" };
                SpParameters objPara = new SpParameters(RdbmsType.SqlServer);
                objPara.Add("@Name", System.Data.DbType.String, objStudentProfileBO.StudentName, System.Data.ParameterDirection.Input);
                objPara.Add("@BranchId", System.Data.DbType.Int32, objStudentProfileBO.BranchId, System.Data.ParameterDirection.Input);
                objPara.Add("@SchoolId", System.Data.DbType.Int32, objStudentProfileBO.SchoolId, System.Data.ParameterDirection.Input);
                objPara.Add("@ClassId", System.Data.DbType.Int32, objStudentProfileBO.ClassId, System.Data.ParameterDirection.Input);
                objPara.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objPara.Add("@Rcode", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objComm.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "GetAutoCompleteStudentNameandACId", dsStudent, tableNames, objPara);
                List<StudentNameandId> objStudentNameandId = new List<StudentNameandId>();
                responseCode1 = Convert.ToString(objPara.GetOutputParamValue("@Rcode"));
                responseMessage1 = Convert.ToString(objPara.GetOutputParamValue("@Rmessage"));

                if (dsStudent != null)
                {

                    if (dsStudent.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow dr in dsStudent.Tables[0].Rows)
                        {
                            // Only ACID and StudentName are set. StudentId keeps its default
                            // value, so callers of this method must read ACID. A DBNull ACID
                            // throws InvalidCastException into the catch.
                            objStudentNameandId.Add(new StudentNameandId
                            {
                                ACID = Convert.ToInt32(dr["ACID"]),
                                StudentName = Convert.ToString(dr["StudentName"]),

                            });
                        }
                        List<StudentProfileBO> responseobject = new List<StudentProfileBO>();
                        responseobject.Add(new StudentProfileBO()
                        {
                            StudentNameandId = objStudentNameandId,
                        });
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = responseobject;
                        objResponse.responseMessage = responseMessage1;

                    }
                    else
                    {
                        // Zero rows override the procedure's output with "0" and "Record not
                        // exist", and responseObject is set to null.
                        responseCode1 = "0";
                        responseMessage1 = "Record not exist";
                        objResponse.responseCode = responseCode1;
                        objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                        objResponse.responseObject = null;
                        objResponse.responseMessage = responseMessage1;
                    }
                }
                else
                {
                    responseCode1 = "0";
                    responseMessage1 = "Student record table not found";
                    objResponse.responseCode = responseCode1;
                    objResponse.RecordCount = dsStudent.Tables[0].Rows.Count;
                    objResponse.responseObject = null;
                    objResponse.responseMessage = responseMessage1;
                }
            }
            catch (Exception ex)
            {
                // Failures get code "0" with the exception message and RecordCount 0, and
                // responseObject is not assigned.
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.RecordCount = 0;
            }
            // The reply is returned on every path, so callers check responseCode and
            // responseObject rather than catch exceptions.
            return objResponse;
        }
    }
}
