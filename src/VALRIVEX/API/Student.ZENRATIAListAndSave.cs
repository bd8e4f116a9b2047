/*
 * Reads and saves student records through SQL Server stored procedures and wraps every outcome in
 * a ResponseStudent. Each of the four methods follows the same path: it takes the connection
 * string from the application-wide "Setting" Hashtable, builds an SpParameters list ending in the
 * @Rcode and @Rmessage outputs, runs one named procedure through CommandExecutor, and copies those
 * two outputs into responseCode and responseMessage. The filtered list maps each result row field
 * by field into a Student. The save returns only the StudentId the procedure writes back. The
 * sibling and strength reads serialize their first result table to JSON inside a single Student.
 * Any exception is caught and becomes responseCode "0" with the exception text and a null
 * responseObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;


using System.Net.Sockets;
using System.Net.Http;
using System.Net.Http.Headers;


using System.Security.Cryptography;
using System.Net.Mail;
using System.Web;
using System.Linq.Expressions;
using System.Diagnostics;

using BusinessLayer.VALRIVEX.BO;
using System.Runtime.CompilerServices;

using dal;

using System.Data.SqlClient;

using System.Web.UI.WebControls;

using static dal.CommandExecutor;
using Newtonsoft.Json;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        #region Student Master ZENRATIA

        /// <summary>
        /// Returns students filtered by school, class, section, branch, student id, status and an
        /// optional date range, using the procedure named below. The caller supplies dates as
        /// dd-MM-yyyy text and receives DOB, anniversary and admission dates back in that same
        /// format, so a list item can be resent to the save method unchanged.
        /// </summary>
        public BusinessLayer.VALRIVEX.BO.ResponseStudent GetStudentListWithFilter3DateFilterZENRATIA(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            string message = string.Empty;
            string responseMessage;
            try
            {
                // The Application["Setting"] entry must hold a Hashtable with a ConnectionString
                // key. Outside a live request HttpContext.Current is null, so the lookup throws
                // and the catch block returns code "0".
                Hashtable htSetting = new Hashtable();
                htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string _connectionString = Convert.ToString(htSetting["ConnectionString"]);
                CommandExecutor objCommand = new CommandExecutor(_connectionString, true);
                DataSet ds = new DataSet();
                // Names the single table the procedure's result set is loaded into; the mapping
                // below reads it back as Tables[0].
                string[] tableNames = { "StudentMaster" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);

                // Filter ids go to the procedure as they are, including 0. What a 0 filter selects
                // is decided by the procedure, not here.
                parameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                parameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                parameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                parameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);


                // An empty or null FromDate sends DBNull, which leaves that end of the range open
                // to the procedure.
                if (!string.IsNullOrEmpty(objStudent.FromDate))
                {
                    // ParseExact accepts only two-digit day, two-digit month and four-digit year
                    // separated by hyphens. Any other shape throws FormatException, which the
                    // catch turns into code "0" with the parse message.
                    DateTime admDate = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    // The date is reordered to year-month-day text, so day 07 of month 03 goes out
                    // with the year first, then 03, then 07. It is sent as a string, not as a date
                    // type.
                    parameters.Add("@FromDate", DbType.String, admDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // Sending DBNull rather than skipping the parameter keeps @FromDate present in
                    // every call.
                    parameters.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // Handled the same way as FromDate. The two bounds are independent, so either one
                // can be open on its own.
                if (!string.IsNullOrEmpty(objStudent.ToDate))
                {
                    DateTime admDate = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    parameters.Add("@ToDate", DbType.String, admDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                // StudentId and StudentStatus are passed as integers, unlike the save method,
                // which sends @StudentStatus as a DBNull string.
                parameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                parameters.Add("@StudentStatus", DbType.Int32, objStudent.StudentStatus, ParameterDirection.Input);

                // Both output parameters must be declared before execution so their values can be
                // read back from the same parameters object afterwards.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet fills ds with the procedure's result set under the name
                // StudentMaster and sets the output parameters.
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SP_GETStudentListWithFilter3DateWiseZENRATIA]", ds, tableNames, parameters);

                // The numeric @Rcode is passed back as text, which is why responseCode is a string
                // in both the success and failure paths.
                responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                message = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();

                // Rows are mapped only when exactly one table comes back. With no table or with
                // several, the list stays empty but the procedure's code and message are still
                // returned.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Columns guarded with a DBNull check fall back to 0, null or false.
                        // Columns read with a bare Convert call, such as StudentMasterId,
                        // ClassMasterId, IsActive, BranchId, CategoryId, TransportId, TerminalId,
                        // PermanentEducationNum and the Check flags, must never be null: one
                        // DBNull there throws, and the catch discards the whole list. Each column
                        // name must also exist in the result, or the indexer throws.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                            StudentName = Convert.ToString(dr["StudentName"]),
                            EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                            Gender = Convert.ToString(dr["Gender"]),
                            GenderId = dr["GenderId"] == DBNull.Value || dr["GenderId"] == null ? 0 : Convert.ToInt32(dr["GenderId"].ToString()),
                            CityName = Convert.ToString(dr["CityName"]),
                            CityId = dr["CityId"] == DBNull.Value || dr["CityId"] == null ? 0 : Convert.ToInt32(dr["CityId"].ToString()),
                            State = Convert.ToString(dr["StateName"]),
                            StateId = dr["StateMasterId"] == DBNull.Value || dr["StateMasterId"] == null ? 0 : Convert.ToInt32(dr["StateMasterId"].ToString()),
                            CountryName = Convert.ToString(dr["CountryName"]),
                            CountryId = dr["CountryMasterId"] == DBNull.Value || dr["CountryMasterId"] == null ? 0 : Convert.ToInt32(dr["CountryMasterId"].ToString()),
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
                            SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                            IsDnd = dr["IsDND"] != DBNull.Value && dr["IsDND"] != null ? Convert.ToBoolean(dr["IsDND"]) : false,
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

                            FeeGroupId = dr["FeeGroupId"] == DBNull.Value || dr["FeeGroupId"] == null ? 0 : Convert.ToInt32(dr["FeeGroupId"].ToString()),
                            FeeGroupName = Convert.ToString(dr["FeeGroup"]),

                            FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                            FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                            ACID = dr["ACID"] == DBNull.Value || dr["ACID"] == null ? 0 : Convert.ToInt32(dr["ACID"].ToString()),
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
                            Password = null,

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
                            ApaarId = Convert.ToString(dr["ApaarId"])
                        });
                    }
                }
                // On success, responseObject carries every mapped row. It is empty, never null,
                // when nothing matched.
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = responseMessage,
                    responseMessage = message,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // The failure response always uses code "0" and a null list, so callers must check
                // responseObject for null before enumerating it.
                return new BusinessLayer.VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null,
                };
            }
        }

        public BO.ResponseStudent SaveUpdateStudentNewZENRATIA(BO.Student objStudent)
        {

            // Stays null until one of the two paths below assigns it. Both the try and the catch
            // set it before returning.
            BusinessLayer.VALRIVEX.BO.ResponseStudent response = null;
            try
            {
                Hashtable htSetting = new Hashtable();
                htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string _connectionString = Convert.ToString(htSetting["ConnectionString"]);
                CommandExecutor objCommand = new CommandExecutor(_connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "StudentMaster" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);

                parameters.Add("@ShiftRemarks", DbType.String, objStudent.ShiftRemarks, ParameterDirection.Input);
                // @StudentId is InputOutput: the caller's id goes in, and the value the procedure
                // writes back is read out after execution.
                parameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.InputOutput);
                parameters.Add("@StudentName", DbType.String, objStudent.StudentName, ParameterDirection.Input);
                parameters.Add("@EnrollmentNo", DbType.String, objStudent.EnrollmentNo, ParameterDirection.Input);
                parameters.Add("@FatherName", DbType.String, objStudent.FatherName, ParameterDirection.Input);
                parameters.Add("@MotherName", DbType.String, objStudent.MotherName, ParameterDirection.Input);
                parameters.Add("@GenderId", DbType.Int32, objStudent.GenderId, ParameterDirection.Input);

                parameters.Add("@CityId", DbType.Int32, objStudent.CityId, ParameterDirection.Input);
                parameters.Add("@AddressLine1", DbType.String, objStudent.AddressLine1, ParameterDirection.Input);
                parameters.Add("@AddressLine2", DbType.String, objStudent.AddressLine2, ParameterDirection.Input);
                parameters.Add("@Pincode", DbType.String, objStudent.Pincode, ParameterDirection.Input);
                // A null subject list is sent as an empty string instead of DBNull. Other string
                // fields here pass null through unchanged.
                parameters.Add("@SubjectList", DbType.String, objStudent.SubjectList == null ? "" : objStudent.SubjectList, ParameterDirection.Input);

                parameters.Add("@SubjectIdList", DbType.String, objStudent.SubjectIdList == null ? "" : objStudent.SubjectIdList, ParameterDirection.Input);
                parameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);

                parameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                parameters.Add("@RollNo", DbType.String, objStudent.RollNo, ParameterDirection.Input);
                parameters.Add("@MobileNo1", DbType.String, objStudent.MobileNo1, ParameterDirection.Input);
                parameters.Add("@MobileNo2", DbType.String, objStudent.MobileNo2, ParameterDirection.Input);
                parameters.Add("@LandlineNo", DbType.String, objStudent.LandlineNo, ParameterDirection.Input);
                parameters.Add("@AdmissionNo", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
                parameters.Add("@CategoryId", DbType.Int32, objStudent.CategoryId, ParameterDirection.Input);


                parameters.Add("@BankAccountNo", DbType.String, objStudent.BankAccountNo, ParameterDirection.Input);
                parameters.Add("@TransportId", DbType.Int32, objStudent.TransportId, ParameterDirection.Input);
                parameters.Add("@TerminalId", DbType.Int32, objStudent.TerminalId, ParameterDirection.Input);
                parameters.Add("@FatherJob", DbType.String, objStudent.FatherJobName, ParameterDirection.Input);
                parameters.Add("@FatherMaxQualification", DbType.String, objStudent.FatherMaxQualificationName, ParameterDirection.Input);
                parameters.Add("@MotherJob", DbType.String, objStudent.MotherJobName, ParameterDirection.Input);
                parameters.Add("@MotherMaxQualification", DbType.String, objStudent.MotherMaxQualificationName, ParameterDirection.Input);
                parameters.Add("@AadharNumber", DbType.String, objStudent.AadharNumber, ParameterDirection.Input);
                // These four parameters always go out as DBNull from this method, whatever the
                // incoming Student holds.
                parameters.Add("@RegistrationType", DbType.String, DBNull.Value, ParameterDirection.Input);

                parameters.Add("@StudentType", DbType.String, DBNull.Value, ParameterDirection.Input);
                parameters.Add("@InsertedType", DbType.String, DBNull.Value, ParameterDirection.Input);
                parameters.Add("@StudentStatus", DbType.String, DBNull.Value, ParameterDirection.Input);


                // Same dd-MM-yyyy to year-month-day conversion as the list method. A malformed
                // date aborts the save before the procedure runs, and the catch reports the parse
                // error with code "0".
                if (!string.IsNullOrEmpty(objStudent.AdmissionDate))
                {
                    DateTime admDate = DateTime.ParseExact(objStudent.AdmissionDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    parameters.Add("@AdmissionDate", DbType.String, admDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@AdmissionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                if (!string.IsNullOrEmpty(objStudent.AnniversaryDate))
                {
                    DateTime admDate = DateTime.ParseExact(objStudent.AnniversaryDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    parameters.Add("@AnniversaryDate", DbType.String, admDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@AnniversaryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                // DOB follows the same rule, so all three dates in this method are either parsed
                // successfully or sent as DBNull.
                if (!string.IsNullOrEmpty(objStudent.DOB))
                {
                    DateTime admDate = DateTime.ParseExact(objStudent.DOB, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    parameters.Add("@DOB", DbType.String, admDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                parameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                parameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                parameters.Add("@HaveStudy", DbType.Int32, objStudent.HaveStudy, ParameterDirection.Input);
                parameters.Add("@InsertedUserID", DbType.Int32, objStudent.InsertedUserID, ParameterDirection.Input);
                // The client IP comes from the shared CommonMethods helper at call time and is not
                // taken from the Student object.
                parameters.Add("@IPAddess", DbType.String, CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@AdmissionStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);
                parameters.Add("@FeeGroupId", DbType.String, objStudent.FeeGroupId, ParameterDirection.Input);
                parameters.Add("@FatherAadharNo", DbType.String, objStudent.FatherAadharNo, ParameterDirection.Input);
                parameters.Add("@MotherAadharNo", DbType.String, objStudent.MotherAadharNo, ParameterDirection.Input);
                parameters.Add("@FamilyIdNo", DbType.String, objStudent.FamilyIdNo, ParameterDirection.Input);
                parameters.Add("@ACID", DbType.Int32, objStudent.ACID, ParameterDirection.Input);
                parameters.Add("@HouseName", DbType.String, objStudent.HouseName, ParameterDirection.Input);
                parameters.Add("@SubCategory", DbType.String, objStudent.SubCategory, ParameterDirection.Input);
                parameters.Add("@SRNNo", DbType.String, objStudent.SRNNo, ParameterDirection.Input);
                parameters.Add("@ImagePath", DbType.String, objStudent.ImagePath, ParameterDirection.Input);

                parameters.Add("@UseTransport", DbType.String, objStudent.UseTransport, ParameterDirection.Input);
                parameters.Add("@UseCafeteria", DbType.String, objStudent.UseCafeteria, ParameterDirection.Input);
                parameters.Add("@BusNo", DbType.String, objStudent.BusNo, ParameterDirection.Input);

                parameters.Add("@SiblingName", DbType.String, objStudent.SiblingName, ParameterDirection.Input);
                parameters.Add("@SiblingClass", DbType.String, objStudent.SiblingClass, ParameterDirection.Input);

                parameters.Add("@FatherImage", DbType.String, objStudent.FatherImage, ParameterDirection.Input);
                parameters.Add("@MotherImage", DbType.String, objStudent.MotherImage, ParameterDirection.Input);
                parameters.Add("@GuardianImage1", DbType.String, objStudent.GuardianImage1, ParameterDirection.Input);
                parameters.Add("@GuardianImage2", DbType.String, objStudent.GuardianImage2, ParameterDirection.Input);
                parameters.Add("@EmailId", DbType.String, objStudent.EmailId, ParameterDirection.Input);
                parameters.Add("@AnnualIncome", DbType.String, objStudent.AnnualIncome, ParameterDirection.Input);
                parameters.Add("@HostelNo", DbType.String, objStudent.HostelNo, ParameterDirection.Input);
                parameters.Add("@RegistrationNoix", DbType.String, objStudent.RegistrationNoix, ParameterDirection.Input);
                parameters.Add("@RegistrationNox", DbType.String, objStudent.RegistrationNox, ParameterDirection.Input);
                parameters.Add("@Remarks", DbType.String, objStudent.Remarks, ParameterDirection.Input);

                parameters.Add("@CBSERollNoX", DbType.String, objStudent.CBSERollNoX, ParameterDirection.Input);
                parameters.Add("@CBSERollNoXII", DbType.String, objStudent.CBSERollNoXII, ParameterDirection.Input);
                // PermanentEducationNum is a 64-bit value on both the save and list side, matching
                // the Convert.ToInt64 read in the mapping above.
                parameters.Add("@PermanentEducationNum", DbType.Int64, objStudent.PermanentEducationNum, ParameterDirection.Input);
                parameters.Add("@CheckBirthCertificate", DbType.Boolean, objStudent.CheckBirthCertificate, ParameterDirection.Input);
                parameters.Add("@CheckFamilyId", DbType.Boolean, objStudent.CheckFamilyId, ParameterDirection.Input);
                parameters.Add("@CheckTC", DbType.Boolean, objStudent.CheckTC, ParameterDirection.Input);
                parameters.Add("@CheckStudentImage", DbType.Boolean, objStudent.CheckStudentImage, ParameterDirection.Input);
                parameters.Add("@CheckResult", DbType.Boolean, objStudent.CheckResult, ParameterDirection.Input);
                parameters.Add("@CheckAadharCard", DbType.Boolean, objStudent.CheckAadharCard, ParameterDirection.Input);
                parameters.Add("@CheckPENNo", DbType.Boolean, objStudent.CheckPENNo, ParameterDirection.Input);
                parameters.Add("@CheckSRNNo", DbType.Boolean, objStudent.CheckSRNNo, ParameterDirection.Input);

                // FeeId and Amount are sent only on save. The list mapping above does not read
                // them back.
                parameters.Add("@FeeId", DbType.Int32, objStudent.FeeId, ParameterDirection.Input);
                parameters.Add("@Amount", DbType.Int32, objStudent.Amount, ParameterDirection.Input);

                parameters.Add("@Apaarid", DbType.String, objStudent.ApaarId, ParameterDirection.Input);

                // As in the read methods, both outputs are declared with placeholder values and
                // are filled by the procedure.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without loading a result set, so only the
                // output parameters carry results back.
                objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[SP_AddUpdateStudentNewZENRATIA]", parameters);

                string responsecode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                // Reads the id the procedure left in the InputOutput parameter, which may differ
                // from the id the caller sent.
                string StudentId = Convert.ToString(parameters.GetOutputParamValue("@StudentId"));

                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // The response list always holds exactly one Student with only StudentId set.
                // Convert.ToInt32 on a non-numeric text value would throw here and be reported
                // through the catch.
                objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student()
                {
                    StudentId = Convert.ToInt32(StudentId)
                });

                response = new BO.ResponseStudent();
                response.responseCode = responsecode;
                response.responseMessage = responseMessage;
                response.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                // A failure at any step, from reading settings to parsing dates to running the
                // procedure, yields code "0" with the exception message and no list.
                response = new ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;

                return response;

            }

            // Reached only when the try block finishes, with response holding the procedure's
            // results.
            return response;


        }

        #endregion


        #region More ZENRATIA SP
        /// <summary>
        /// Runs the sibling procedure for one StudentId and returns its first result table as a
        /// JSON string. The rows are not mapped to Student fields, so the JSON holds whatever
        /// columns the procedure returns.
        /// </summary>
        public BO.ResponseStudent GetCurrentSibling(BO.Student objStudent)
        {
            string JSONString = string.Empty;

            BO.ResponseStudent response = new BO.ResponseStudent();
            // The body is shared almost line for line with GetHouse_Hostel_Strength. A change to
            // the response shape here usually needs the same change there.
            try
            {
                Hashtable htSetting = new Hashtable();
                htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string _connectionString = Convert.ToString(htSetting["ConnectionString"]);
                CommandExecutor objCommand = new CommandExecutor(_connectionString, true);
                DataSet ds = new DataSet();
                // The table name is reused from the student list, so the sibling rows are loaded
                // under StudentMaster as well.
                string[] tableNames = { "StudentMaster" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);

                // StudentId is the only input, besides the two outputs that every procedure in
                // this file declares.
                parameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);

                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This procedure is called by a schema-qualified name without brackets, unlike the
                // dbo calls elsewhere in this file.
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "Examptc.GetCurrentSibling", ds, tableNames, parameters);

                string responsecode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();

                // Tables[0] is indexed with no count check, so a procedure that returns no result
                // set throws here and ends in the catch block.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    // Newtonsoft serializes a DataTable as a JSON array with one object per row,
                    // keyed by column name.
                    JSONString = JsonConvert.SerializeObject(ds.Tables[0]);
                }

                List<BO.Student> obj = new List<BO.Student>();

                // The JSON travels in the AdmissionDetailJSON field of a single otherwise empty
                // Student. With zero rows that field is an empty string, not an empty JSON array.
                obj.Add(new BO.Student
                {
                    AdmissionDetailJSON = JSONString
                });

                response.responseCode = responsecode;
                response.responseMessage = responseMessage;
                response.responseObject = obj;
                // RecordCount gives the row count separately, so callers can test for zero without
                // parsing the JSON.
                response.RecordCount = ds.Tables[0].Rows.Count;

                return response;
            }
            catch (Exception ex)
            {

                // The catch replaces the response created earlier, so a failure never returns a
                // partly filled response.
                response = new BO.ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;

                return response;

            }
        }

        /// <summary>
        /// Runs the strength procedure for an action and a branch, and returns its first table as
        /// JSON in the same single-Student wrapper as GetCurrentSibling. The meaning of each action
        /// value is decided inside the procedure.
        /// </summary>
        public BO.ResponseStudent GetHouse_Hostel_Strength(BO.Student objStudent)
        {
            string JSONString = string.Empty;

            BO.ResponseStudent response = new BO.ResponseStudent();
            try
            {
                Hashtable htSetting = new Hashtable();
                htSetting = (Hashtable)HttpContext.Current.Application["Setting"];
                string _connectionString = Convert.ToString(htSetting["ConnectionString"]);
                CommandExecutor objCommand = new CommandExecutor(_connectionString, true);
                DataSet ds = new DataSet();
                string[] tableNames = { "StudentMaster" };
                SpParameters parameters = new SpParameters(RdbmsType.SqlServer);

                // Only Action and BranchId are passed in; every other Student field is ignored by
                // this method.
                parameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                parameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);

                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Results load under the StudentMaster table name, although only Tables[0] is read
                // afterwards.
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[StrengthGalbelia]", ds, tableNames, parameters);

                string responsecode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                List<BO.Student> objStudentList = new List<BO.Student>();

                // As in the sibling method, a missing result table throws here, while a table with
                // zero rows leaves the JSON string empty.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    JSONString = JsonConvert.SerializeObject(ds.Tables[0]);
                }

                List<BO.Student> obj = new List<BO.Student>();

                obj.Add(new BO.Student
                {
                    AdmissionDetailJSON = JSONString
                });

                response.responseCode = responsecode;
                response.responseMessage = responseMessage;
                response.responseObject = obj;
                // The count is taken from Tables[0] and so always matches the number of objects in
                // the JSON array, or 0 when the string is empty.
                response.RecordCount = ds.Tables[0].Rows.Count;

                return response;
            }
            catch (Exception ex)
            {

                // Failure looks the same as in the other methods: code "0", the exception message
                // and a null responseObject. RecordCount keeps its default value.
                response = new BO.ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;

                return response;

            }
        }
        #endregion
    }
}
