/*
 * Loads student admission data for one school and branch from SQL Server stored procedures and
 * maps each result row into a BO.Student inside a ResponseStudent. Each method reads the
 * connection string from the application-level "Setting" Hashtable, builds an SpParameters set,
 * runs one procedure through CommandExecutor.ExecuteDataSet, and then reads the @Rcode and
 * @Rmessage output parameters. Dates arrive from callers as "dd-MM-yyyy" strings and are sent to
 * the database as "yyyy-MM-dd" strings, or as DBNull when absent. The result is either a filtered
 * full student list, a per-day admission count list, or the full list of students admitted on one
 * chosen day. Any exception, including a badly formatted date, is turned into a response with code
 * "0", the exception message and a null responseObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using BusinessLayer.VALRIVEX.BO;
using dal;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        /// <summary>
        /// Returns full student records filtered by the caller's Action, school, admission status,
        /// class, section, branch, student id, student status and an optional admission date range,
        /// passing each filter straight through to SP_GETStudentListWithFilter3DateWise. The
        /// response code and message are whatever the procedure sets in its output parameters.
        /// RecordCount is not set here, unlike in the other two methods, so callers must count
        /// responseObject themselves.
        /// </summary>
        public ResponseStudent GetStudentListWithFilter3DateFilter(BO.Student objStudent)
        {
            try
            {
                Hashtable htSetting = new Hashtable();
                // This depends on HttpContext.Current, so it only works inside an ASP.NET request.
                // Outside a request, or when "Setting" is missing from Application state,
                // dereferencing htSetting throws, and the catch below returns code "0".
                htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecut = new CommandExecutor((string)htSetting["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                // The returned table is named "StudentMaster", but the rows below are still read
                // by index 0, not by this name.
                string[] tableNames = { "StudentMaster" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // Action, AdmissionStatus, ClassId, SectionId, StudentId and StudentStatus are
                // sent unchanged from the caller's object. Any meaning of zero or empty values is
                // decided inside the stored procedure, not here.
                objParam.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                objParam.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                objParam.Add("@AdmissionStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);
                objParam.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objParam.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objParam.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);

                // A null or empty FromDate sends DBNull, which leaves the lower end of the range
                // open as far as the procedure allows. Only a non-empty value is parsed.
                if (!string.IsNullOrEmpty(objStudent.FromDate))
                {
                    // ParseExact with the invariant culture accepts exactly two-digit day,
                    // two-digit month and four-digit year separated by dashes. Any other shape,
                    // such as slashes or a one-digit day, throws FormatException, and the whole
                    // call returns code "0" with that message.
                    DateTime FromDate = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The date is reordered from day-month-year into year-month-day and sent as a
                    // string, not as a DbType.Date. This keeps its meaning the same whatever date
                    // format the database session uses.
                    objParam.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // ToDate follows the same rules as FromDate: empty means DBNull, and anything else
                // must be in "dd-MM-yyyy" form or the call fails.
                if (!string.IsNullOrEmpty(objStudent.ToDate))
                {
                    DateTime ToDate = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                objParam.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                objParam.Add("@StudentStatus", DbType.Int32, objStudent.StudentStatus, ParameterDirection.Input);
                // The 0 and empty-string values on the two output parameters are only initial
                // values. The procedure's own values are read back after execution.
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet fills dsResult in place, so the rows and output values are only
                // available after this call returns.
                cmdExecut.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilter3DateWise", dsResult, tableNames, objParam);
                // Convert.ToString turns a DBNull output into an empty string. So if the procedure
                // leaves @Rcode or @Rmessage unset, the response carries "" rather than null.
                string rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (dsResult != null)
                {
                    // Rows are mapped only when the procedure returns exactly one table. With no
                    // table or with several tables, the list stays empty, but the procedure's
                    // rcode and rmessage are still returned as they are.
                    if (dsResult.Tables.Count == 1)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // Nullable columns such as GenderId, CityId, StateMasterId,
                            // CountryMasterId, SectionId, FeeGroupId and ACID become 0 when they
                            // hold DBNull. DOB, anniversaryDate and AdmissionDate become null, and
                            // IsDnd becomes false. Columns read without such a check must never be
                            // DBNull: these include ClassMasterId, IsActive, BranchId, CategoryId,
                            // TransportId, TerminalId, PermanentEducationNum and every Check,
                            // BplHolder, ChildWithSpecialNeed and Minority flag. A DBNull in any
                            // of them makes Convert throw, so the whole list is lost and the catch
                            // returns code "0". The three date fields are written back as
                            // "dd-MM-yyyy", the same form this class accepts as input. Password is
                            // always set to empty, and no password column is read. Every column
                            // named here must exist in the result, or the indexer throws.
                            objStudentList.Add(new BO.Student()
                            {
                                AWDate = Convert.ToString(dr["AWDate"]),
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
                                DOB = (dr["DOB"] == DBNull.Value || dr["DOB"] == null) ? null : Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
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
                                IsDnd = dr["IsDND"] != DBNull.Value && dr["IsDND"] != null ? Convert.ToBoolean(dr["IsDND"]) : false,
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                                AnniversaryDate = (dr["anniversaryDate"] == DBNull.Value || dr["anniversaryDate"] == null) ? null : Convert.ToDateTime(dr["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = (dr["AdmissionDate"] == DBNull.Value || dr["AdmissionDate"] == null) ? null : Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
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
                                Password = string.Empty,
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
                                Relegion = Convert.ToString(dr["Relegion"]),
                                BplHolder = Convert.ToBoolean(dr["BplHolder"]),
                                ChildWithSpecialNeed = Convert.ToBoolean(dr["ChildWithSpecialNeed"]),
                                Minority = Convert.ToBoolean(dr["Minority"]),
                                Achivement = Convert.ToString(dr["Achivement"]),
                                Height = Convert.ToString(dr["Height"]),
                                Weight = Convert.ToString(dr["Weight"]),
                                ApaarId = Convert.ToString(dr["ApaarId"])
                            });
                        }
                       
                    }
                }
                // An empty list and a failing rcode can come back together. Callers should check
                // responseCode and not rely only on whether the list has items.
                return new ResponseStudent()
                {
                    responseCode = rcode,
                    responseMessage = rmessage,
                    responseObject = objStudentList,

                };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // On failure, responseObject is null rather than an empty list. Callers must check
                // for null before reading it, and code "0" here cannot be told apart from a
                // procedure that itself returns 0.
                return new ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
            }
        }

        /// <summary>
        /// Returns one entry per admission date in the school and branch, with the number of
        /// admissions on that day, over an optional "dd-MM-yyyy" date range. Each entry is a
        /// BO.Student with only AdmissionDate and Total filled in. RecordCount equals the number of
        /// days returned.
        /// </summary>
        public ResponseStudent GetDatewiseStudentAdmissionCountList(BO.Student objStudent)
        {
            // The response object is created before the try block so that both the normal path and
            // the catch fill and return the same instance.
            ResponseStudent objResponseStudent = new ResponseStudent();
            try
            {
                Hashtable htSetting = new Hashtable();
                htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecut = new CommandExecutor((string)htSetting["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                string[] tableNames = { "StudentMaster" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // Unlike the other two methods, this procedure receives no Action, class, section,
                // student or status parameters, only school, branch and the date range.
                objParam.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                objParam.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // The date handling here matches GetStudentListWithFilter3DateFilter. An empty
                // value sends DBNull, and a value not in "dd-MM-yyyy" form throws and ends in the
                // catch.
                if (!string.IsNullOrEmpty(objStudent.FromDate))
                {
                    DateTime FromDate = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStudent.ToDate))
                {
                    DateTime ToDate = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure name is schema-qualified with dbo here, while the first method
                // uses the bare name.
                cmdExecut.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SP_GETDatewiseStudentAdmissionCountList]", dsResult, tableNames, objParam);
                string rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                // The list is created before the row check, so the "Data Not Found" paths return
                // an empty list instead of null.
                List<BO.Student> objStudentList = new List<BO.Student>();

                if (dsResult != null)
                {
                    // Tables[0] is read without checking Tables.Count first. If the procedure
                    // returns no result set, this throws IndexOutOfRangeException, and the catch
                    // returns code "0".
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // AdmissionDate and Total are copied as the column's plain string
                            // form, not parsed or reformatted. If AdmissionDate is a date column,
                            // its text follows the server thread's culture rather than the
                            // "dd-MM-yyyy" used elsewhere in this class. Callers that pass this
                            // value on to GetDateWiseStudentAdmissionList must make sure it
                            // matches "dd-MM-yyyy", or the parse there fails.
                            objStudentList.Add(new BO.Student()
                            {
                                AdmissionDate = Convert.ToString(dr["AdmissionDate"]),
                                Total = Convert.ToString(dr["Total"]),

                            });
                        }
                        // The procedure's own code and message are used only when at least one row
                        // came back.
                        objResponseStudent.responseCode = rcode;
                        objResponseStudent.responseMessage = rmessage;
                        objResponseStudent.responseObject = objStudentList;
                        // RecordCount counts the rows in the result, which is one per day. For
                        // example, three rows for three days give 3, whatever the Total values add
                        // up to.
                        objResponseStudent.RecordCount = dsResult.Tables[0].Rows.Count;
                    }
                    else
                    {
                        // With zero rows, the procedure's rcode and rmessage are replaced by "0"
                        // and "Data Not Found !!!". So an empty range looks the same as an error
                        // code to callers that only check responseCode.
                        objResponseStudent.responseCode = "0";
                        objResponseStudent.responseMessage = "Data Not Found !!!";
                        objResponseStudent.responseObject = objStudentList;
                        objResponseStudent.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseStudent.responseCode = "0";
                    objResponseStudent.responseMessage = "Data Not Found !!!";
                    objResponseStudent.responseObject = objStudentList;
                    objResponseStudent.RecordCount = 0;
                }
                // Every path that does not throw returns an object with RecordCount set, either to
                // the row count or to 0.
                return objResponseStudent;

            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // RecordCount is left at the value it had when the exception happened. This is the
                // default value unless the failure came after RecordCount was assigned.
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
        }

        /// <summary>
        /// Returns full student records for students admitted on one day, given as a "dd-MM-yyyy"
        /// string in objStudent.AdmissionDate, for the caller's school and branch. Action, class,
        /// section, student id and status are fixed here rather than taken from the caller. The
        /// columns mapped are the same as in GetStudentListWithFilter3DateFilter, minus AWDate and
        /// the religion, BPL, special-need, minority, achievement, height, weight and ApaarId
        /// fields, which stay at their defaults.
        /// </summary>
        public ResponseStudent GetDateWiseStudentAdmissionList(BO.Student objStudent)
        {
            ResponseStudent objResponseStudent = new ResponseStudent();
            try
            {
                Hashtable htSetting = new Hashtable();
                htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                CommandExecutor cmdExecut = new CommandExecutor((string)htSetting["ConnectionString"], true);
                DataSet dsResult = new DataSet();
                string[] tableNames = { "StudentMaster" };
                SpParameters objParam = new SpParameters(RdbmsType.SqlServer);
                // Action is always "get", and ClassId, SectionId and StudentId are always 0. Only
                // school, branch and the admission day come from the caller, so whatever the
                // procedure does with these fixed values applies to every call.
                objParam.Add("@Action", DbType.String, "get", ParameterDirection.Input);
                objParam.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                objParam.Add("@ClassId", DbType.Int32, 0, ParameterDirection.Input);
                objParam.Add("@SectionId", DbType.Int32, 0, ParameterDirection.Input);
                objParam.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // A single admission day becomes a one-day range by sending the same "yyyy-MM-dd"
                // string as both FromDate and ToDate. An empty AdmissionDate sends DBNull for both
                // ends instead.
                if (!string.IsNullOrEmpty(objStudent.AdmissionDate))
                {
                    // AdmissionDate must be in "dd-MM-yyyy" form. A value in any other form throws
                    // FormatException, and the catch returns code "0" with that message.
                    DateTime AdmissionDate = DateTime.ParseExact(objStudent.AdmissionDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParam.Add("@FromDate", DbType.String, AdmissionDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    objParam.Add("@ToDate", DbType.String, AdmissionDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                objParam.Add("@StudentId", DbType.Int32, 0, ParameterDirection.Input);
                // StudentStatus is fixed at 1 for every call. Any filtering this causes is decided
                // by the procedure.
                objParam.Add("@StudentStatus", DbType.Int32, 1, ParameterDirection.Input);
                objParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParam.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The result is expected to come back as a single table, the same as with the
                // filtered list procedure.
                cmdExecut.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SP_GETDatewiseStudentAdmissionList]", dsResult, tableNames, objParam);
                string rcode = Convert.ToString(objParam.GetOutputParamValue("@Rcode"));
                string rmessage = Convert.ToString(objParam.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();

                if (dsResult != null)
                {
                    // Exactly one table is required, as in the first method. When there is exactly
                    // one table but it has zero rows, the procedure's own rcode is returned with
                    // an empty list and RecordCount 0, not the "Data Not Found" message.
                    if (dsResult.Tables.Count == 1)
                    {
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // The same DBNull rules apply as in the first method. The guarded ids
                            // default to 0, the guarded dates become null or "dd-MM-yyyy", and
                            // IsDnd defaults to false. Unguarded integer, Int64 and boolean
                            // columns must not be DBNull, or Convert throws and the whole call
                            // returns code "0". Password is always set to empty.
                            objStudentList.Add(new BO.Student()
                            {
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
                                DOB = (dr["DOB"] == DBNull.Value || dr["DOB"] == null) ? null : Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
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
                                IsDnd = dr["IsDND"] != DBNull.Value && dr["IsDND"] != null ? Convert.ToBoolean(dr["IsDND"]) : false,
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                                AnniversaryDate = (dr["anniversaryDate"] == DBNull.Value || dr["anniversaryDate"] == null) ? null : Convert.ToDateTime(dr["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = (dr["AdmissionDate"] == DBNull.Value || dr["AdmissionDate"] == null) ? null : Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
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
                                Password = string.Empty,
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
                                CheckSRNNo = Convert.ToBoolean(dr["CheckSRNNo"])                                                            
                            });
                        }
                        // The response code and message come straight from the procedure's output
                        // parameters.
                        objResponseStudent.responseCode = rcode;
                        objResponseStudent.responseMessage = rmessage;
                        objResponseStudent.responseObject = objStudentList;
                        // RecordCount is the number of rows in the single table, so it matches the
                        // count of students in responseObject.
                        objResponseStudent.RecordCount = dsResult.Tables[0].Rows.Count;
                    }
                    else
                    {
                        // This path covers a result with no table or with more than one table. It
                        // reports "0" and "Data Not Found !!!" even if the procedure returned
                        // other codes.
                        objResponseStudent.responseCode = "0";
                        objResponseStudent.responseMessage = "Data Not Found !!!";
                        objResponseStudent.responseObject = objStudentList;
                        objResponseStudent.RecordCount = 0;
                    }
                }
                else
                {
                    objResponseStudent.responseCode = "0";
                    objResponseStudent.responseMessage = "Data Not Found !!!";
                    objResponseStudent.responseObject = objStudentList;
                    objResponseStudent.RecordCount = 0;
                }
                return objResponseStudent;
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace();
                // As in the other methods, an exception leaves responseObject null and puts the
                // exception text in responseMessage.
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
        }

    }
}
