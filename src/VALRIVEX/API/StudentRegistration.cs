/*
 * Runs SQL Server stored procedures for student enquiry, registration and admission records and
 * wraps their results in ResponseStudentRegistration. Each public method reads the connection
 * string from the "Setting" hashtable in HttpContext.Current.Application, builds an SpParameters
 * list for one procedure, runs it through a new CommandExecutor, and copies the @Rcode and
 * @Rmessage output values into responseCode and responseMessage. List methods turn each row of a
 * single result set into a BO.StudentRegistration and write dates back as dd-MM-yyyy text, while
 * save methods rewrite dd-MM-yyyy input as yyyy-MM-dd before sending it. The two import methods
 * send spreadsheet rows as one table-valued parameter. An exception raised inside a try block
 * comes back as responseCode "0" with the exception message, the class is normally reached through
 * the _getInstance singleton, and its methods need no fixed call order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Diagnostics;
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.CommonClass;
using dal;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// The class keeps no per-call data in fields. Each method builds its parameters, executor and
    /// result list as locals, so the only shared members are the static instance below and the list
    /// property documented further down.
    /// </summary>
    public class StudentRegistration : Common
    {
        /// <summary>
        /// Holds the instance handed out by _getInstance. It stays null until the getter is first
        /// read, and nothing in this class sets it back afterwards.
        /// </summary>
        private static StudentRegistration studentRegistration;

        /// <summary>
        /// The first read creates the instance, and every later read returns that same object.
        /// Callers that go through this property therefore share one StudentRegistration and one
        /// objStudentRegistrationList. The class has no explicit constructor, so the implicit
        /// public one still lets code create separate instances directly.
        /// </summary>
        public static StudentRegistration _getInstance
        {
            get
            {
                // This null test is what makes creation happen once. After the first read the
                // field is set and the branch is skipped.
                if (studentRegistration == null)
                {
                    studentRegistration = new StudentRegistration();
                }

                return studentRegistration;
            }
        }

        /// <summary>
        /// Each method that builds results makes its own list and returns it in responseObject; the
        /// list is also kept here, as ConvertToAdmission and GenerateAdmissionNoSolrotia return it.
        /// </summary>
        private List<BusinessLayer.VALRIVEX.BO.StudentRegistration> objStudentRegistrationList { get; set; }

        /// <summary>
        /// Sends the filters from objStudentRegistration (enquiry id, branch, school, class and an
        /// optional date range) and the PageSize and Action values from objCommon to
        /// SP_GETDelStudentRegisterList. It then maps each returned row to a BO.StudentRegistration
        /// whose dates and amounts are ready-made text. How PageSize and Action are applied is left
        /// entirely to the procedure.
        /// </summary>
        public ResponseStudentRegistration GetDeleteStudentRegList(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudentRegistration, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                // The connection string lives in a Hashtable stored under the application key
                // "Setting". If that key is absent, the cast yields null and the lookup on the
                // next line throws a NullReferenceException. The same happens outside an HTTP
                // request, where HttpContext.Current is null. In both cases the catch below turns
                // the exception into responseCode "0".
                Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                String strConnectionString = (string)appSettings["ConnectionString"];
                // A new executor is built on every call and is not stored. Nothing from it carries
                // over to the next call.
                CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);

                System.Data.DataSet ds = new System.Data.DataSet();
                // This single name labels the first result table that ExecuteDataSet adds to ds.
                // The rows are later read through index 0, not through this name.
                string[] strTableNames = { "StudentMaster" };

                // Parameters are built for SQL Server and passed by name, so each name added below
                // has to match a parameter the procedure declares.
                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // PageSize and Action are passed exactly as objCommon holds them. This method
                // applies no default and no range check to them.
                param.Add("@PageSize", DbType.Int32, objCommon.PageSize, ParameterDirection.Input);
                param.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                param.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentRegistration.StudentEnquiryMasterId, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objStudentRegistration.BranchId, ParameterDirection.Input);
                // The client sends dates as dd-MM-yyyy text. ParseExact with the invariant culture
                // demands exactly that shape: a two-digit day, a two-digit month and a four-digit
                // year. A day of 5 written without a leading zero throws a FormatException and
                // ends the call in the catch. A valid value is written out again as yyyy-MM-dd
                // text, with the year moved to the front.
                if (!string.IsNullOrEmpty(objStudentRegistration.FromDate))
                {
                    DateTime fdate = DateTime.ParseExact(objStudentRegistration.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@FromDate", DbType.String, fdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // An empty or null FromDate is sent as DBNull rather than as an empty string.
                    // The lower bound is then left to the procedure.
                    param.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // ToDate follows the same rule as FromDate. The two ends are checked
                // independently, so a caller may give only one of them.
                if (!string.IsNullOrEmpty(objStudentRegistration.ToDate))
                {
                    DateTime tdate = DateTime.ParseExact(objStudentRegistration.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@ToDate", DbType.String, tdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // The class filter is taken from ClassIdEnquiryFor, not from CurrentClassId.
                param.Add("@ClassId", DbType.Int32, objStudentRegistration.ClassIdEnquiryFor, ParameterDirection.Input);
                param.Add("@SchoolId", DbType.Int32, objStudentRegistration.SchoolId, ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters. The values the procedure assigns to
                // them are read back after execution below.
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet fills ds with the result sets and sets the output parameter
                // values. The outputs can only be read after this call returns.
                _cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelStudentRegisterList", ds, strTableNames, param);
                // Convert.ToString turns a null or DBNull output into an empty string instead of
                // throwing. If the procedure leaves @Rcode unset, responseCode is "". A numeric
                // code of 1 becomes "1".
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                // This local list has the same name as the class property and hides it inside the
                // method. The property is left untouched, and each call returns a fresh list.
                List<BusinessLayer.VALRIVEX.BO.StudentRegistration> objStudentRegistrationList = new List<BusinessLayer.VALRIVEX.BO.StudentRegistration>();
                // Rows are mapped only when the procedure returns exactly one result set. With no
                // result set, or with two or more, the loop is skipped. The caller then receives
                // an empty list with whatever code and message the procedure set, and no error is
                // raised.
                if (ds != null && ds.Tables.Count == 1)
                {
                    // Every column named in the mapping below has to exist in the result. A
                    // missing column makes the DataRow indexer throw an ArgumentException, which
                    // the catch reports with code "0".
                    foreach (DataRow drRow in ds.Tables[0].Rows)
                    {
                        // Some columns are read with a plain Convert.ToInt32: BranchId,
                        // StudentEnquiryMasterId, IsActive, AdmissionStatus, IsRegistrationActive,
                        // IsRegistration and IsAdmission. These throw InvalidCastException on
                        // DBNull, and so does RegistrationDate through Convert.ToDateTime. One
                        // such null therefore sends the whole call to the catch. Guarded integers
                        // fall back to 0, and plain Convert.ToString columns give "". DOB,
                        // EnquiryDate and anniversaryDate become null, while AdmissionDate becomes
                        // "". Some properties read columns with other names: CategoryId from
                        // CategoryCode, EWS from IsEWS, BankAccountNo from ParentsAccountNumber,
                        // SpecialProblemId from ProblemCode.
                        objStudentRegistrationList.Add(new BusinessLayer.VALRIVEX.BO.StudentRegistration
                        {
                            BranchId = Convert.ToInt32(drRow["BranchId"]),
                            BranchName = Convert.ToString(drRow["BranchName"]),
                            StudentEnquiryMasterId = Convert.ToInt32(drRow["StudentEnquiryMasterId"]),
                            EnquiryMasterCode = Convert.ToString(drRow["EnquiryMasterCode"]),
                            StudentName = Convert.ToString(drRow["StudentName"]),
                            FatherName = Convert.ToString(drRow["FatherName"]),
                            MotherName = Convert.ToString(drRow["MotherName"]),
                            DOB = drRow["DOB"] == DBNull.Value || drRow["DOB"] == null ? null : Convert.ToDateTime(drRow["DOB"]).ToString("dd-MM-yyyy"),
                            AadharNumber = Convert.ToString(drRow["AadharNumber"]),
                            GenderId = Convert.ToInt32(drRow["GenderId"] is DBNull ? 0 : drRow["GenderId"]),
                            Gender = Convert.ToString(drRow["Gender"]),
                            ClassIdEnquiryFor = Convert.ToInt32(drRow["ClassIdEnquiryFor"] is DBNull ? 0 : drRow["ClassIdEnquiryFor"]),
                            ClassEnquiryFor = Convert.ToString(drRow["ClassEnquiryFor"] is DBNull ? "" : drRow["ClassEnquiryFor"]),
                            MobileNo1 = Convert.ToString(drRow["MobileNo1"]),
                            MobileNo2 = Convert.ToString(drRow["MobileNo2"]),
                            LandlineNo = Convert.ToString(drRow["LandlineNo"]),
                            EnquiryDate = drRow["EnquiryDate"] == DBNull.Value || drRow["EnquiryDate"] == null ? null : Convert.ToDateTime(drRow["EnquiryDate"]).ToString("dd-MM-yyyy"),
                            CategoryId = Convert.ToInt32(drRow["CategoryCode"] is DBNull ? 0 : drRow["CategoryCode"]),
                            Category = Convert.ToString(drRow["CategoryName"]),
                            SubCategory = Convert.ToString(drRow["SubCategory"]),
                            EWS = Convert.ToString(drRow["IsEWS"]),
                            ReferalBy = Convert.ToString(drRow["ReferalBy"]),
                            Country = Convert.ToString(drRow["CountryName"]),
                            CountryId = Convert.ToInt32(drRow["CountryMasterId"] is DBNull ? 0 : drRow["CountryMasterId"]),
                            State = Convert.ToString(drRow["StateName"]),
                            StateId = Convert.ToInt32(drRow["StateMasterId"] is DBNull ? 0 : drRow["StateMasterId"]),
                            City = Convert.ToString(drRow["CityName"]),
                            CityId = Convert.ToInt32(drRow["CityId"] is DBNull ? 0 : drRow["CityId"]),
                            Pincode = Convert.ToString(drRow["PinCode"]),
                            AddressLine1 = Convert.ToString(drRow["AddressLine1"]),
                            AddressLine2 = Convert.ToString(drRow["AddressLine2"]),
                            FatherJob = Convert.ToString(drRow["FatherJobName"]),
                            FatherMaxQualification = Convert.ToString(drRow["FatherMaxQualName"]),
                            MotherJob = Convert.ToString(drRow["MotherJobName"]),
                            MotherMaxQualification = Convert.ToString(drRow["MotherMaxQualName"]),
                            FatherAadharNo = Convert.ToString(drRow["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(drRow["MotherAadharNo"]),
                            FamilyId = Convert.ToString(drRow["FamilyId"]),
                            AnniversaryDate = drRow["anniversaryDate"] == DBNull.Value || drRow["anniversaryDate"] == null ? null : Convert.ToDateTime(drRow["anniversaryDate"]).ToString("dd-MM-yyyy"),
                            BankAccountNo = Convert.ToString(drRow["ParentsAccountNumber"]),
                            CurrentClass = Convert.ToString(drRow["CurrentClassName"] is DBNull ? "" : drRow["CurrentClassName"]),
                            CurrentClassId = Convert.ToInt32(drRow["CurrentClassId"] is DBNull ? 0 : drRow["CurrentClassId"]),
                            CurrentClassPercentage = Convert.ToString(drRow["CurrentClassPercentage"]),
                            CurrentSchoolName = Convert.ToString(drRow["CurrentSchoolName"]),
                            ShiftPreferenceId = Convert.ToInt32(drRow["ShiftPreferenceId"] is DBNull ? 0 : drRow["ShiftPreferenceId"]),
                            ShiftPreference = Convert.ToString(drRow["ShiftPreference"]),
                            SpecialTalent = Convert.ToString(drRow["TalentName"]),
                            SpecialProblem = Convert.ToString(drRow["ProblemName"]),
                            SpecialProblemId = Convert.ToInt32(drRow["ProblemCode"] is DBNull ? 0 : drRow["ProblemCode"]),
                            EnquiryDescription = Convert.ToString(drRow["EnquiryDescription"]),
                            IsActive = Convert.ToInt32(drRow["IsActive"]),
                            AdmissionStatus = Convert.ToInt32(drRow["AdmissionStatus"]),
                            IsRegistrationActive = Convert.ToInt32(drRow["IsRegistrationActive"]),
                            RegistrationDate = Convert.ToDateTime(drRow["RegistrationDate"]).ToString("dd-MM-yyyy"),
                            RegistrationNo = Convert.ToString(drRow["RegistrationNo"]),
                            IsRegistration = Convert.ToInt32(drRow["IsRegistration"]),
                            IsAdmission = Convert.ToInt32(drRow["IsAdmission"]),
                            AdmissionDate = drRow["AdmissionDate"] == DBNull.Value || drRow["AdmissionDate"] == null ? "" : Convert.ToDateTime(drRow["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            TransactionTypeId = Convert.ToInt32(drRow["TransactionTypeId"] == DBNull.Value || drRow["TransactionTypeId"] == null ? 0 : drRow["TransactionTypeId"]),
                            TransactionType = Convert.ToString(drRow["TransactionType"] == DBNull.Value || drRow["TransactionType"] == null ? "" : drRow["TransactionType"]),
                            Amount = Convert.ToString(drRow["Amount"] == DBNull.Value || drRow["Amount"] == null ? "" : drRow["Amount"]),
                            BankName = Convert.ToString(drRow["BankName"] == DBNull.Value || drRow["BankName"] == null ? "" : drRow["BankName"]),
                            ChequeNo = Convert.ToString(drRow["ChequeNo"] == DBNull.Value || drRow["ChequeNo"] == null ? "" : drRow["ChequeNo"]),
                            Remarks = Convert.ToString(drRow["Remarks"] == DBNull.Value || drRow["Remarks"] == null ? "" : drRow["Remarks"]),
                            AdmissionNo = Convert.ToString(drRow["AdmissionNo"] == DBNull.Value || drRow["AdmissionNo"] == null ? "" : drRow["AdmissionNo"])
                        });
                    }
                }
                // responseCode and responseMessage come straight from the procedure. An empty list
                // is not reported as a failure by this method.
                return new ResponseStudentRegistration() { responseCode = strErrorCode, responseMessage = strErrorMessage, responseObject = objStudentRegistrationList };
            }
            catch (Exception ex)
            {
                StackTrace objST = new StackTrace();
                // Every exception from the settings lookup, date parsing, execution or row mapping
                // ends here. The response then has code "0", the exception's Message and a null
                // responseObject. When the procedure simply returns no rows, responseObject is an
                // empty list instead.
                return new ResponseStudentRegistration() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

        /// <summary>
        /// Sends a branch, a school and an optional registration date to
        /// [dbo].[SP_GetDatewiseStudentRegisterList] and maps the rows like GetDeleteStudentRegList
        /// does. Unlike that method, it also sets RecordCount. When the result set has no rows, it
        /// replaces the procedure's code and message with its own.
        /// </summary>
        public ResponseStudentRegistration GetDateWiseStudentRegList(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudentRegistration)
        {
            // The response object is created before the try. The row branch, the empty branch and
            // the catch all fill and return this same instance.
            ResponseStudentRegistration obj = new ResponseStudentRegistration();
            try
            {
                Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                String strConnectionString = (string)appSettings["ConnectionString"];
                CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);

                System.Data.DataSet ds = new System.Data.DataSet();
                string[] strTableNames = { "StudentMaster" };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@BranchId", DbType.Int32, objStudentRegistration.BranchId, ParameterDirection.Input);
                param.Add("@SchoolId", DbType.Int32, objStudentRegistration.SchoolId, ParameterDirection.Input);

                // RegistrationDate goes through the same dd-MM-yyyy to yyyy-MM-dd rewrite as the
                // other date filters. An empty value sends DBNull, and a value in any other shape
                // throws a FormatException into the catch.
                if (!string.IsNullOrEmpty(objStudentRegistration.RegistrationDate))
                {
                    DateTime fdate = DateTime.ParseExact(objStudentRegistration.RegistrationDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@RegistrationDate", DbType.String, fdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@RegistrationDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This procedure name carries its dbo schema, while the earlier list call passes a
                // bare name.
                _cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SP_GetDatewiseStudentRegisterList]", ds, strTableNames, param);
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.StudentRegistration> objStudentRegistrationList = new List<BusinessLayer.VALRIVEX.BO.StudentRegistration>();
                if (ds != null)
                {
                    // This check reads Tables[0] directly. If the procedure returns no result set,
                    // the indexer throws and the catch reports the exception with code "0". Any
                    // extra result sets are ignored, unlike the exactly-one rule in
                    // GetDeleteStudentRegList.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drRow in ds.Tables[0].Rows)
                        {
                            // The row mapping and its null rules are the same as in
                            // GetDeleteStudentRegList. Unguarded integer columns and
                            // RegistrationDate throw on DBNull. Guarded columns fall back to 0 or
                            // "". DOB, EnquiryDate and anniversaryDate become null.
                            objStudentRegistrationList.Add(new BusinessLayer.VALRIVEX.BO.StudentRegistration
                            {
                                BranchId = Convert.ToInt32(drRow["BranchId"]),
                                BranchName = Convert.ToString(drRow["BranchName"]),
                                StudentEnquiryMasterId = Convert.ToInt32(drRow["StudentEnquiryMasterId"]),
                                EnquiryMasterCode = Convert.ToString(drRow["EnquiryMasterCode"]),
                                StudentName = Convert.ToString(drRow["StudentName"]),
                                FatherName = Convert.ToString(drRow["FatherName"]),
                                MotherName = Convert.ToString(drRow["MotherName"]),
                                DOB = drRow["DOB"] == DBNull.Value || drRow["DOB"] == null ? null : Convert.ToDateTime(drRow["DOB"]).ToString("dd-MM-yyyy"),
                                AadharNumber = Convert.ToString(drRow["AadharNumber"]),
                                GenderId = Convert.ToInt32(drRow["GenderId"] is DBNull ? 0 : drRow["GenderId"]),
                                Gender = Convert.ToString(drRow["Gender"]),
                                ClassIdEnquiryFor = Convert.ToInt32(drRow["ClassIdEnquiryFor"] is DBNull ? 0 : drRow["ClassIdEnquiryFor"]),
                                ClassEnquiryFor = Convert.ToString(drRow["ClassEnquiryFor"] is DBNull ? "" : drRow["ClassEnquiryFor"]),
                                MobileNo1 = Convert.ToString(drRow["MobileNo1"]),
                                MobileNo2 = Convert.ToString(drRow["MobileNo2"]),
                                LandlineNo = Convert.ToString(drRow["LandlineNo"]),
                                EnquiryDate = drRow["EnquiryDate"] == DBNull.Value || drRow["EnquiryDate"] == null ? null : Convert.ToDateTime(drRow["EnquiryDate"]).ToString("dd-MM-yyyy"),
                                CategoryId = Convert.ToInt32(drRow["CategoryCode"] is DBNull ? 0 : drRow["CategoryCode"]),
                                Category = Convert.ToString(drRow["CategoryName"]),
                                SubCategory = Convert.ToString(drRow["SubCategory"]),
                                EWS = Convert.ToString(drRow["IsEWS"]),
                                ReferalBy = Convert.ToString(drRow["ReferalBy"]),
                                Country = Convert.ToString(drRow["CountryName"]),
                                CountryId = Convert.ToInt32(drRow["CountryMasterId"] is DBNull ? 0 : drRow["CountryMasterId"]),
                                State = Convert.ToString(drRow["StateName"]),
                                StateId = Convert.ToInt32(drRow["StateMasterId"] is DBNull ? 0 : drRow["StateMasterId"]),
                                City = Convert.ToString(drRow["CityName"]),
                                CityId = Convert.ToInt32(drRow["CityId"] is DBNull ? 0 : drRow["CityId"]),
                                Pincode = Convert.ToString(drRow["PinCode"]),
                                AddressLine1 = Convert.ToString(drRow["AddressLine1"]),
                                AddressLine2 = Convert.ToString(drRow["AddressLine2"]),
                                FatherJob = Convert.ToString(drRow["FatherJobName"]),
                                FatherMaxQualification = Convert.ToString(drRow["FatherMaxQualName"]),
                                MotherJob = Convert.ToString(drRow["MotherJobName"]),
                                MotherMaxQualification = Convert.ToString(drRow["MotherMaxQualName"]),
                                FatherAadharNo = Convert.ToString(drRow["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(drRow["MotherAadharNo"]),
                                FamilyId = Convert.ToString(drRow["FamilyId"]),
                                AnniversaryDate = drRow["anniversaryDate"] == DBNull.Value || drRow["anniversaryDate"] == null ? null : Convert.ToDateTime(drRow["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                BankAccountNo = Convert.ToString(drRow["ParentsAccountNumber"]),
                                CurrentClass = Convert.ToString(drRow["CurrentClassName"] is DBNull ? "" : drRow["CurrentClassName"]),
                                CurrentClassId = Convert.ToInt32(drRow["CurrentClassId"] is DBNull ? 0 : drRow["CurrentClassId"]),
                                CurrentClassPercentage = Convert.ToString(drRow["CurrentClassPercentage"]),
                                CurrentSchoolName = Convert.ToString(drRow["CurrentSchoolName"]),
                                ShiftPreferenceId = Convert.ToInt32(drRow["ShiftPreferenceId"] is DBNull ? 0 : drRow["ShiftPreferenceId"]),
                                ShiftPreference = Convert.ToString(drRow["ShiftPreference"]),
                                SpecialTalent = Convert.ToString(drRow["TalentName"]),
                                SpecialProblem = Convert.ToString(drRow["ProblemName"]),
                                SpecialProblemId = Convert.ToInt32(drRow["ProblemCode"] is DBNull ? 0 : drRow["ProblemCode"]),
                                EnquiryDescription = Convert.ToString(drRow["EnquiryDescription"]),
                                IsActive = Convert.ToInt32(drRow["IsActive"]),
                                AdmissionStatus = Convert.ToInt32(drRow["AdmissionStatus"]),
                                IsRegistrationActive = Convert.ToInt32(drRow["IsRegistrationActive"]),
                                RegistrationDate = Convert.ToDateTime(drRow["RegistrationDate"]).ToString("dd-MM-yyyy"),
                                RegistrationNo = Convert.ToString(drRow["RegistrationNo"]),
                                IsRegistration = Convert.ToInt32(drRow["IsRegistration"]),
                                IsAdmission = Convert.ToInt32(drRow["IsAdmission"]),
                                AdmissionDate = drRow["AdmissionDate"] == DBNull.Value || drRow["AdmissionDate"] == null ? "" : Convert.ToDateTime(drRow["AdmissionDate"]).ToString("dd-MM-yyyy"),
                                TransactionTypeId = Convert.ToInt32(drRow["TransactionTypeId"] == DBNull.Value || drRow["TransactionTypeId"] == null ? 0 : drRow["TransactionTypeId"]),
                                TransactionType = Convert.ToString(drRow["TransactionType"] == DBNull.Value || drRow["TransactionType"] == null ? "" : drRow["TransactionType"]),
                                Amount = Convert.ToString(drRow["Amount"] == DBNull.Value || drRow["Amount"] == null ? "" : drRow["Amount"]),
                                BankName = Convert.ToString(drRow["BankName"] == DBNull.Value || drRow["BankName"] == null ? "" : drRow["BankName"]),
                                ChequeNo = Convert.ToString(drRow["ChequeNo"] == DBNull.Value || drRow["ChequeNo"] == null ? "" : drRow["ChequeNo"]),
                                Remarks = Convert.ToString(drRow["Remarks"] == DBNull.Value || drRow["Remarks"] == null ? "" : drRow["Remarks"]),
                                AdmissionNo = Convert.ToString(drRow["AdmissionNo"] == DBNull.Value || drRow["AdmissionNo"] == null ? "" : drRow["AdmissionNo"])
                            });
                        }
                        // The procedure's own code and message are passed on only in this branch,
                        // where at least one row exists.
                        obj.responseCode = strErrorCode;
                        obj.responseMessage = strErrorMessage;
                        obj.responseObject = objStudentRegistrationList;
                        // RecordCount equals the number of rows read, so it matches the list
                        // length. For example, three rows give three objects and a RecordCount of
                        // 3.
                        obj.RecordCount = ds.Tables[0].Rows.Count;
                    }
                    else
                    {
                        // Here a result set exists but has no rows. The procedure's code and
                        // message are replaced by "0" and "Data Not Found !!!". The catch uses the
                        // same code, but here responseObject stays an empty list rather than null,
                        // and that is what tells the two cases apart.
                        obj.responseCode = "0";
                        obj.responseMessage = "Data Not Found !!!";
                        obj.responseObject = objStudentRegistrationList;
                        obj.RecordCount = 0;
                    }
                }
                else
                {
                    obj.responseCode = "0";
                    obj.responseMessage = "Data Not Found !!!";
                    obj.responseObject = objStudentRegistrationList;
                    obj.RecordCount = 0;
                }
                return obj;
            }
            catch (Exception ex)
            {
                StackTrace objST = new StackTrace();
                // RecordCount is not assigned in the catch. After an exception it keeps the value
                // a new ResponseStudentRegistration starts with.
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
        }

        public ResponseStudentRegistration SaveUpdateStudentRegistration(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudentRegistration, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            // obj stays null until the procedure has run. The success path and the catch each
            // assign a new response before returning, so this method does not return null.
            ResponseStudentRegistration obj = null;
            try
            {
                Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                String strConnectionString = (string)appSettings["ConnectionString"];
                CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);

                System.Data.DataSet ds = new System.Data.DataSet();
                string[] strTableNames = { "StudentMaster" };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // @StudentEnquiryMasterId is both input and output. The caller's id goes in, and
                // the procedure's value is read back after execution. The id returned to the
                // caller can therefore differ from the one sent.
                param.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentRegistration.StudentEnquiryMasterId, ParameterDirection.InputOutput);
                param.Add("@BranchId", DbType.Int32, objStudentRegistration.BranchId, ParameterDirection.Input);
                param.Add("@StudentName", DbType.String, objStudentRegistration.StudentName, ParameterDirection.Input);
                param.Add("@FatherName", DbType.String, objStudentRegistration.FatherName, ParameterDirection.Input);
                param.Add("@MotherName", DbType.String, objStudentRegistration.MotherName, ParameterDirection.Input);
                // DOB uses the dd-MM-yyyy to yyyy-MM-dd rewrite, and an empty DOB is sent as
                // DBNull. A value in any other shape throws a FormatException before the procedure
                // is called.
                if (!string.IsNullOrEmpty(objStudentRegistration.DOB))
                {
                    DateTime fdate = DateTime.ParseExact(objStudentRegistration.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@DOB", DbType.String, fdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // The text fields from here on are sent without trimming, defaulting or
                // validation.
                param.Add("@AadharNumber", DbType.String, objStudentRegistration.AadharNumber, ParameterDirection.Input);
                // @Gender receives the numeric GenderId, not the Gender text. Further down,
                // @ShiftPreference likewise receives ShiftPreferenceId.
                param.Add("@Gender", DbType.Int32, objStudentRegistration.GenderId, ParameterDirection.Input);
                param.Add("@ClassIdEnquiryFor", DbType.Int32, objStudentRegistration.ClassIdEnquiryFor, ParameterDirection.Input);
                param.Add("@MobileNo1", DbType.String, objStudentRegistration.MobileNo1, ParameterDirection.Input);
                param.Add("@MobileNo2", DbType.String, objStudentRegistration.MobileNo2, ParameterDirection.Input);
                param.Add("@LandlineNo", DbType.String, objStudentRegistration.LandlineNo, ParameterDirection.Input);
                // The parameter @RegistDate is filled from EnquiryDate, not from RegistrationDate.
                // An empty EnquiryDate sends DBNull.
                if (!string.IsNullOrEmpty(objStudentRegistration.EnquiryDate))
                {
                    DateTime fdate = DateTime.ParseExact(objStudentRegistration.EnquiryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@RegistDate", DbType.String, fdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@RegistDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // CategoryId and CityId go as integers. Of the location fields, only the city id
                // is sent; the country and state that the list methods read back are not.
                param.Add("@CategoryId", DbType.Int32, objStudentRegistration.CategoryId, ParameterDirection.Input);
                param.Add("@SubCategory", DbType.String, objStudentRegistration.SubCategory, ParameterDirection.Input);
                param.Add("@IsEWS", DbType.String, objStudentRegistration.EWS, ParameterDirection.Input);
                param.Add("@ReferalBy", DbType.String, objStudentRegistration.ReferalBy, ParameterDirection.Input);
                param.Add("@CityId", DbType.Int32, objStudentRegistration.CityId, ParameterDirection.Input);
                param.Add("@Pincode", DbType.String, objStudentRegistration.Pincode, ParameterDirection.Input);
                param.Add("@AddressLine1", DbType.String, objStudentRegistration.AddressLine1, ParameterDirection.Input);
                param.Add("@AddressLine2", DbType.String, objStudentRegistration.AddressLine2, ParameterDirection.Input);
                param.Add("@FatherJob", DbType.String, objStudentRegistration.FatherJob, ParameterDirection.Input);
                param.Add("@FatherMaxQualification", DbType.String, objStudentRegistration.FatherMaxQualification, ParameterDirection.Input);
                param.Add("@MotherJob", DbType.String, objStudentRegistration.MotherJob, ParameterDirection.Input);
                param.Add("@MotherMaxQualification", DbType.String, objStudentRegistration.MotherMaxQualification, ParameterDirection.Input);
                param.Add("@FatherAadharNo", DbType.String, objStudentRegistration.FatherAadharNo, ParameterDirection.Input);
                param.Add("@MotherAadharNo", DbType.String, objStudentRegistration.MotherAadharNo, ParameterDirection.Input);
                param.Add("@FamilyId", DbType.String, objStudentRegistration.FamilyId, ParameterDirection.Input);
                // AnniversaryDate follows the same optional dd-MM-yyyy rule as DOB.
                if (!string.IsNullOrEmpty(objStudentRegistration.AnniversaryDate))
                {
                    DateTime fdate = DateTime.ParseExact(objStudentRegistration.AnniversaryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@AnniversaryDate", DbType.String, fdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@AnniversaryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                param.Add("@BankAccountNo", DbType.String, objStudentRegistration.BankAccountNo, ParameterDirection.Input);
                param.Add("@CurrentClassId", DbType.Int32, objStudentRegistration.CurrentClassId, ParameterDirection.Input);
                param.Add("@CurrentSchoolName", DbType.String, objStudentRegistration.CurrentSchoolName, ParameterDirection.Input);
                param.Add("@CurrentClassPercentage", DbType.String, objStudentRegistration.CurrentClassPercentage, ParameterDirection.Input);
                param.Add("@ShiftPreference", DbType.Int32, objStudentRegistration.ShiftPreferenceId, ParameterDirection.Input);
                param.Add("@SpecialTalent", DbType.String, objStudentRegistration.SpecialTalent, ParameterDirection.Input);
                param.Add("@SpecialProblemId", DbType.Int32, objStudentRegistration.SpecialProblemId, ParameterDirection.Input);
                param.Add("@EnquiryDescription", DbType.String, objStudentRegistration.EnquiryDescription, ParameterDirection.Input);
                param.Add("@TransactionType", DbType.String, objStudentRegistration.TransactionType, ParameterDirection.Input);
                // An empty Amount is sent as the text "0". A null Amount does not equal "" and is
                // passed on as null. Any other text, such as "1500", is sent unchanged for the
                // procedure to read.
                param.Add("@Amount", DbType.String, (objStudentRegistration.Amount == "" ? "0" : objStudentRegistration.Amount), ParameterDirection.Input);
                param.Add("@BankName", DbType.String, objStudentRegistration.BankName, ParameterDirection.Input);
                param.Add("@ChequeNo", DbType.String, objStudentRegistration.ChequeNo, ParameterDirection.Input);
                param.Add("@Remarks", DbType.String, objStudentRegistration.Remarks, ParameterDirection.Input);
                // The acting user comes from objCommon, not from the registration object. The
                // client address is taken from CommonMethods.GetIPAddress at the moment of the
                // call.
                param.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                param.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                param.Add("@Email", DbType.String, objStudentRegistration.Email, ParameterDirection.Input);

                // The fields that follow are sent as plain text exactly as the caller filled them.
                // This includes number-like values such as the annual incomes and TotalFee, which
                // this method neither parses nor range-checks.
                param.Add("@FatherAnnualIncome", DbType.String, objStudentRegistration.FatherAnnualIncome, ParameterDirection.Input);
                param.Add("@MotherAnnualIncome", DbType.String, objStudentRegistration.MotherAnnualIncome, ParameterDirection.Input);
                param.Add("@Reference", DbType.String, objStudentRegistration.Reference, ParameterDirection.Input);
                param.Add("@AlreadyStudyingStudent", DbType.String, objStudentRegistration.AlreadyStudyingStudent, ParameterDirection.Input);
                param.Add("@AlreadyStudyingStudentClass", DbType.String, objStudentRegistration.AlreadyStudyingStudentClass, ParameterDirection.Input);
                param.Add("@AlreadyStudentYearOfJoining", DbType.String, objStudentRegistration.AlreadyStudentYearOfJoining, ParameterDirection.Input);
                param.Add("@RelationShipWithAlreadyStudyingStudent", DbType.String, objStudentRegistration.RelationShipWithAlreadyStudyingStudent, ParameterDirection.Input);
                param.Add("@IntrestedStudent1", DbType.String, objStudentRegistration.IntrestedStudent1, ParameterDirection.Input);
                param.Add("@IntrestedStudent1MobileNo", DbType.String, objStudentRegistration.IntrestedStudent1MobileNo, ParameterDirection.Input);
                param.Add("@IntrestedStudent2", DbType.String, objStudentRegistration.IntrestedStudent2, ParameterDirection.Input);
                param.Add("@IntrestedStudent2MobileNo", DbType.String, objStudentRegistration.IntrestedStudent2MobileNo, ParameterDirection.Input);
                param.Add("@AdvisorName", DbType.String, objStudentRegistration.AdvisorName, ParameterDirection.Input);
                param.Add("@ContactedAgain", DbType.String, objStudentRegistration.ContactedAgain, ParameterDirection.Input);
                param.Add("@TotalFee", DbType.String, objStudentRegistration.TotalFee, ParameterDirection.Input);

                // AdmissionStatusNew is sent as text. It is separate from the integer
                // AdmissionStatus that the list methods read back.
                param.Add("@AdmissionStatusNew", DbType.String, objStudentRegistration.AdmissionStatusNew, ParameterDirection.Input);

                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure without reading a result set. Only the output
                // parameters carry information back.
                _cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateStudentRegistration", param);
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                // The id is read only after execution, so it reflects the procedure's final value.
                // For example, sending 0 and receiving 57 puts 57 in the returned object.
                string strStudentEnquiryMasterId = Convert.ToString(param.GetOutputParamValue("@StudentEnquiryMasterId"));


                List<BusinessLayer.VALRIVEX.BO.StudentRegistration> objStudentRegistrationList = new List<BusinessLayer.VALRIVEX.BO.StudentRegistration>();
                // Convert.ToInt32 throws a FormatException on an empty string. If the id output
                // comes back as null or DBNull, the call therefore lands in the catch and returns
                // code "0", even though the procedure has already run.
                objStudentRegistrationList.Add(new BusinessLayer.VALRIVEX.BO.StudentRegistration()
                {
                    StudentEnquiryMasterId = Convert.ToInt32(strStudentEnquiryMasterId),

                });

                // The code and message are passed through from the procedure without
                // interpretation.
                obj = new ResponseStudentRegistration();
                obj.responseCode = strErrorCode;
                obj.responseMessage = strErrorMessage;
                obj.responseObject = objStudentRegistrationList;

            }
            catch (Exception ex)
            {
                // On any exception the response has code "0", the exception's Message and a null
                // list. The caller does not get the id in that case.
                obj = new ResponseStudentRegistration();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            return obj;
        }

        public ResponseStudentRegistration ConvertToAdmission(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudentRegistration, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            // These three lines run before the try. A missing "Setting" entry, or a call made
            // outside an HTTP request, therefore throws straight to the caller instead of becoming
            // a code "0" response.
            Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
            String strConnectionString = (string)appSettings["ConnectionString"];
            CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);
            ResponseStudentRegistration obj = null;
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();
                string[] strTableNames = { "RegistrationPayment" };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentRegistration.StudentEnquiryMasterId, ParameterDirection.Input);
                param.Add("@SectionId", DbType.Int32, objStudentRegistration.SectionId, ParameterDirection.Input);
                // StudentAdmissionStatus goes as text and StudentFeeGroupID as an integer, both
                // exactly as the caller set them.
                param.Add("@StudentAdmissionStatus", DbType.String, objStudentRegistration.StudentAdmissionStatus, ParameterDirection.Input);
                param.Add("@StudentFeeGroupId", DbType.Int32, objStudentRegistration.StudentFeeGroupID, ParameterDirection.Input);
                // AdmissionNo, EnrollmentNo and SRNNo each turn an empty string into "0" before
                // sending. A null does not equal "" and passes through as null.
                param.Add("@AdmissionNo", DbType.String, (objStudentRegistration.AdmissionNo == "" ? "0" : objStudentRegistration.AdmissionNo), ParameterDirection.Input);
                param.Add("@EnrollmentNo", DbType.String, (objStudentRegistration.EnrollmentNo == "" ? "0" : objStudentRegistration.EnrollmentNo), ParameterDirection.Input);
                param.Add("@SRNNo", DbType.String, (objStudentRegistration.SRNNo == "" ? "0" : objStudentRegistration.SRNNo), ParameterDirection.Input);
                param.Add("@HouseName", DbType.String, objStudentRegistration.HouseName, ParameterDirection.Input);
                // SubjectList and SubjectIdList are each sent as one string. This method does not
                // split or check them.
                param.Add("@SubjectList", DbType.String, objStudentRegistration.SubjectList, ParameterDirection.Input);
                param.Add("@SubjectIdList", DbType.String, objStudentRegistration.SubjectIdList, ParameterDirection.Input);
                param.Add("@TransportId", DbType.Int32, objStudentRegistration.TransportId, ParameterDirection.Input);
                param.Add("@TerminalId", DbType.Int32, objStudentRegistration.TerminalId, ParameterDirection.Input);
                param.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                param.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // The next five parameters are fixed. @StudentId is always 0, and the four type
                // and status parameters are always DBNull, whatever the registration object holds.
                param.Add("@StudentId", DbType.Int32, 0, ParameterDirection.Input);
                param.Add("@RegistrationType", DbType.String, DBNull.Value, ParameterDirection.Input);
                param.Add("@StudentType", DbType.String, DBNull.Value, ParameterDirection.Input);
                param.Add("@InsertedType", DbType.String, DBNull.Value, ParameterDirection.Input);
                param.Add("@StudentStatus", DbType.String, DBNull.Value, ParameterDirection.Input);

                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // @LoginInfo is a third output parameter. Its text is returned in
                // responseLoginInfo, which none of the other methods here fill.
                param.Add("@LoginInfo", DbType.String, "", ParameterDirection.Output);

                // No result set is read. The outcome travels entirely in the three output
                // parameters.
                _cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_ConvertTOAdmission", param);
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                string strLoginInfo = Convert.ToString(param.GetOutputParamValue("@LoginInfo"));

                obj = new ResponseStudentRegistration();
                obj.responseCode = strErrorCode;
                obj.responseMessage = strErrorMessage;
                obj.responseLoginInfo = strLoginInfo;
                // No rows are read in this method. responseObject is the shared
                // instance\'s list, which no call fills.
                obj.responseObject = objStudentRegistrationList;

            }
            catch (Exception ex)
            {
                // An exception inside the try yields code "0", the exception message and a null
                // list. responseLoginInfo is left unset.
                obj = new ResponseStudentRegistration();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            return obj;
        }


        /// <summary>
        /// Sends every row of objStudent.lstRegExcel to sp_ImportStudentRegistration in one call,
        /// as a table-valued parameter, together with the branch, the user and the client address.
        /// It returns the procedure's code and message, and also copies the code into the
        /// StudentEnquiryMasterId of the single returned object.
        /// </summary>
        public ResponseStudentRegistration ImportStudentRegistration(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudent)
        {
            ResponseStudentRegistration obj = null;
            try
            {
                Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                String strConnectionString = (string)appSettings["ConnectionString"];
                CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);

                System.Data.DataSet ds = new System.Data.DataSet();
                string[] strTableNames = { "student" };

                // The 38 columns are added without a type, so each one is a string column and
                // every value is stored as text. SQL Server matches table-valued parameter columns
                // by position. This column order must therefore stay in step with both the
                // Rows.Add argument list below and the table type the procedure declares.
                DataTable dt = new DataTable();
                dt.Columns.Add("StudentName");
                dt.Columns.Add("FatherName");
                dt.Columns.Add("MotherName");
                dt.Columns.Add("DOB");
                dt.Columns.Add("StudentAadharNumber");
                dt.Columns.Add("Gender");
                dt.Columns.Add("ClassRegistration");
                dt.Columns.Add("MobileNo1");
                dt.Columns.Add("MobileNo2");
                dt.Columns.Add("LandlineNo");
                dt.Columns.Add("RegistrationDate");
                dt.Columns.Add("Category");
                dt.Columns.Add("SubCategory");
                dt.Columns.Add("IsEWS");
                dt.Columns.Add("ReferBy");
                dt.Columns.Add("FatherOccupation");
                dt.Columns.Add("FatherQualification");
                dt.Columns.Add("MotherOccupation");
                dt.Columns.Add("MotherQualification");
                dt.Columns.Add("FatherAadharNumber");
                dt.Columns.Add("MotherAadharNumber");
                dt.Columns.Add("FamilyIdNumber");
                dt.Columns.Add("anniversaryDate");
                dt.Columns.Add("ParentBankAccountNumber");
                dt.Columns.Add("City");
                dt.Columns.Add("Pincode");
                dt.Columns.Add("AddressLine1");
                dt.Columns.Add("AddressLine2");
                dt.Columns.Add("PreviousClass");
                dt.Columns.Add("Percentage");
                dt.Columns.Add("PreviousSchoolName");
                dt.Columns.Add("ShiftPrefrence");
                dt.Columns.Add("ExtraTalent");
                dt.Columns.Add("Problem");
                dt.Columns.Add("Description");
                dt.Columns.Add("TransactionType");
                dt.Columns.Add("RegistrationAmount");
                dt.Columns.Add("RegistrationRemarks");

                // A null lstRegExcel makes this foreach throw a NullReferenceException, which ends
                // in the catch. An empty list sends a table with no rows.
                foreach (ExcelStudentRegistration drRow in objStudent.lstRegExcel)
                {
                    // Values are placed by position, not by name. The last two columns,
                    // RegistrationAmount and RegistrationRemarks, are filled from the Amount and
                    // Remarks properties. DOB, RegistrationDate and anniversaryDate are copied as
                    // the spreadsheet gave them, without the dd-MM-yyyy rewrite that the form
                    // methods apply.
                    dt.Rows.Add(drRow.StudentName, drRow.FatherName, drRow.MotherName, drRow.DOB, drRow.StudentAadharNumber, drRow.Gender,
                        drRow.ClassRegistration, drRow.MobileNo1, drRow.MobileNo2, drRow.LandlineNo, drRow.RegistrationDate, drRow.Category,
                        drRow.SubCategory, drRow.IsEWS, drRow.ReferBy, drRow.FatherOccupation, drRow.FatherQualification, drRow.MotherOccupation,
                        drRow.MotherQualification, drRow.FatherAadharNumber, drRow.MotherAadharNumber, drRow.FamilyIdNumber, drRow.anniversaryDate,
                        drRow.ParentBankAccountNumber, drRow.City, drRow.Pincode, drRow.AddressLine1, drRow.AddressLine2, drRow.PreviousClass,
                        drRow.Percentage, drRow.PreviousSchoolName, drRow.ShiftPrefrence, drRow.ExtraTalent, drRow.Problem, drRow.Description, drRow.TransactionType,
                        drRow.Amount, drRow.Remarks);

                }

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured passes the DataTable as one table-valued
                // parameter. The whole import is therefore a single procedure call rather than one
                // call per row.
                param.AddSQL("@lstExcel", SqlDbType.Structured, dt, ParameterDirection.Input);
                // BranchId and InsertedUserID are sent with DbType.String here, while the form
                // methods send them as Int32. The user id comes from objStudent, not from a Common
                // object.
                param.Add("@BranchId", DbType.String, objStudent.BranchId, ParameterDirection.Input);
                param.Add("@InsertedUserID", DbType.String, objStudent.InsertedUserID, ParameterDirection.Input);
                param.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Only the output parameters are read. The procedure returns no per-row result to
                // this method.
                _cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportStudentRegistration", param);
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.StudentRegistration> objStudentRegistrationList = new List<BusinessLayer.VALRIVEX.BO.StudentRegistration>();
                // This StudentEnquiryMasterId holds the procedure's @Rcode, not a record id; a
                // code of 1 gives an object whose id is 1. An empty code makes Convert.ToInt32
                // throw, which turns the response into code "0".
                objStudentRegistrationList.Add(new BusinessLayer.VALRIVEX.BO.StudentRegistration()
                {
                    StudentEnquiryMasterId = Convert.ToInt32(strErrorCode),

                });

                obj = new ResponseStudentRegistration();
                obj.responseCode = strErrorCode;
                obj.responseMessage = strErrorMessage;
                // The code and message pass through unchanged next to that single object.
                obj.responseObject = objStudentRegistrationList;

            }
            catch (Exception ex)
            {
                obj = new ResponseStudentRegistration();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            return obj;
        }

        /// <summary>
        /// Works like ImportStudentRegistration with three differences. It calls
        /// sp_ImportStudentRegistration_2 and puts a row number in a first IndexNo column. It also
        /// fills the amount and remarks columns from RegistrationAmount and RegistrationRemarks
        /// instead of Amount and Remarks.
        /// </summary>
        public ResponseStudentRegistration ImportStudentRegistration2(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudent)
        {
            ResponseStudentRegistration obj = null;
            try
            {
                Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                String strConnectionString = (string)appSettings["ConnectionString"];
                CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);

                System.Data.DataSet ds = new System.Data.DataSet();
                string[] strTableNames = { "student" };

                // These are the same untyped string columns as in the first import, with IndexNo
                // placed first, for 39 in all. Their positions must again match the Rows.Add order
                // and the procedure's table type.
                DataTable dt = new DataTable();
                dt.Columns.Add("IndexNo");
                dt.Columns.Add("StudentName");
                dt.Columns.Add("FatherName");
                dt.Columns.Add("MotherName");
                dt.Columns.Add("DOB");
                dt.Columns.Add("StudentAadharNumber");
                dt.Columns.Add("Gender");
                dt.Columns.Add("ClassRegistration");
                dt.Columns.Add("MobileNo1");
                dt.Columns.Add("MobileNo2");
                dt.Columns.Add("LandlineNo");
                dt.Columns.Add("RegistrationDate");
                dt.Columns.Add("Category");
                dt.Columns.Add("SubCategory");
                dt.Columns.Add("IsEWS");
                dt.Columns.Add("ReferBy");
                dt.Columns.Add("FatherOccupation");
                dt.Columns.Add("FatherQualification");
                dt.Columns.Add("MotherOccupation");
                dt.Columns.Add("MotherQualification");
                dt.Columns.Add("FatherAadharNumber");
                dt.Columns.Add("MotherAadharNumber");
                dt.Columns.Add("FamilyIdNumber");
                dt.Columns.Add("anniversaryDate");
                dt.Columns.Add("ParentBankAccountNumber");
                dt.Columns.Add("City");
                dt.Columns.Add("Pincode");
                dt.Columns.Add("AddressLine1");
                dt.Columns.Add("AddressLine2");
                dt.Columns.Add("PreviousClass");
                dt.Columns.Add("Percentage");
                dt.Columns.Add("PreviousSchoolName");
                dt.Columns.Add("ShiftPrefrence");
                dt.Columns.Add("ExtraTalent");
                dt.Columns.Add("Problem");
                dt.Columns.Add("Description");
                dt.Columns.Add("TransactionType");
                dt.Columns.Add("RegistrationAmount");
                dt.Columns.Add("RegistrationRemarks");
                // count numbers the rows from 1 in list order and is written into IndexNo. Three
                // spreadsheet rows get 1, 2 and 3.
                int count = 1;
                foreach (ExcelStudentRegistration drRow in objStudent.lstRegExcel)
                {
                    // The first value is the running number. The rest follow the column order
                    // above, ending with RegistrationAmount and RegistrationRemarks taken from the
                    // properties of the same name.
                    dt.Rows.Add(count, drRow.StudentName, drRow.FatherName, drRow.MotherName, drRow.DOB, drRow.StudentAadharNumber, drRow.Gender,
                        drRow.ClassRegistration, drRow.MobileNo1, drRow.MobileNo2, drRow.LandlineNo, drRow.RegistrationDate, drRow.Category,
                        drRow.SubCategory, drRow.IsEWS, drRow.ReferBy, drRow.FatherOccupation, drRow.FatherQualification, drRow.MotherOccupation,
                        drRow.MotherQualification, drRow.FatherAadharNumber, drRow.MotherAadharNumber, drRow.FamilyIdNumber, drRow.anniversaryDate,
                        drRow.ParentBankAccountNumber, drRow.City, drRow.Pincode, drRow.AddressLine1, drRow.AddressLine2, drRow.PreviousClass,
                        drRow.Percentage, drRow.PreviousSchoolName, drRow.ShiftPrefrence, drRow.ExtraTalent, drRow.Problem, drRow.Description, drRow.TransactionType,
                        drRow.RegistrationAmount, drRow.RegistrationRemarks);
                    // The increment comes after the row is added, so the next row gets the
                    // following number. Numbering follows the order of lstRegExcel.
                    count = count + 1;
                }

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                param.AddSQL("@lstExcel", SqlDbType.Structured, dt, ParameterDirection.Input);
                param.Add("@BranchId", DbType.String, objStudent.BranchId, ParameterDirection.Input);
                param.Add("@InsertedUserID", DbType.String, objStudent.InsertedUserID, ParameterDirection.Input);
                param.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // As in the first import, only output parameters are read and no result set comes
                // back.
                _cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportStudentRegistration_2", param);
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.StudentRegistration> objStudentRegistrationList = new List<BusinessLayer.VALRIVEX.BO.StudentRegistration>();
                // As in the first import, the object's StudentEnquiryMasterId carries the @Rcode
                // value, and an empty code throws into the catch.
                objStudentRegistrationList.Add(new BusinessLayer.VALRIVEX.BO.StudentRegistration()
                {
                    StudentEnquiryMasterId = Convert.ToInt32(strErrorCode),

                });

                obj = new ResponseStudentRegistration();
                obj.responseCode = strErrorCode;
                obj.responseMessage = strErrorMessage;
                obj.responseObject = objStudentRegistrationList;

            }
            catch (Exception ex)
            {
                obj = new ResponseStudentRegistration();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            return obj;
        }

        /// <summary>
        /// Reads the registration and payment details for one enquiry from
        /// SP_GetRegistrationPaymentDetail. Each row includes the student and parent names,
        /// session, registration number, branch address and contacts, class name, and the payment
        /// amount, bank and cheque number.
        /// </summary>
        public ResponseStudentRegistration GetRegistrationPaymentDetail(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudentRegistration)
        {
            try
            {
                Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                String strConnectionString = (string)appSettings["ConnectionString"];
                CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);

                System.Data.DataSet ds = new System.Data.DataSet();
                string[] strTableNames = { "StudentMaster" };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // Only the enquiry id is sent. Every other value in the response comes from the
                // procedure's result.
                param.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentRegistration.StudentEnquiryMasterId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetRegistrationPaymentDetail", ds, strTableNames, param);
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.StudentRegistration> objStudentRegistrationList = new List<BusinessLayer.VALRIVEX.BO.StudentRegistration>();
                // As in GetDeleteStudentRegList, rows are read only when exactly one result set
                // comes back. Otherwise the list is empty, and the procedure's code and message
                // are still returned.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow drRow in ds.Tables[0].Rows)
                    {
                        // This mapping has no DBNull guards. A DBNull in StudentEnquiryMasterId,
                        // BranchId, CurrentClassId or RegistrationDate throws
                        // InvalidCastException, and the caller gets code "0". Text columns give ""
                        // for DBNull. TransactionType is read from a column spelled
                        // TrasactionType, so that exact name must be present in the result.
                        objStudentRegistrationList.Add(new BusinessLayer.VALRIVEX.BO.StudentRegistration
                        {
                            StudentEnquiryMasterId = Convert.ToInt32(drRow["StudentEnquiryMasterId"]),
                            StudentName = Convert.ToString(drRow["StudentName"]),
                            FatherName = Convert.ToString(drRow["FatherName"]),
                            MotherName = Convert.ToString(drRow["MotherName"]),
                            MobileNo1 = Convert.ToString(drRow["MobileNo1"]),
                            AddressLine1 = Convert.ToString(drRow["AddressLine1"]),
                            AddressLine2 = Convert.ToString(drRow["AddressLine2"]),
                            Session = Convert.ToString(drRow["Session"]),
                            RegistrationDate = Convert.ToDateTime(drRow["RegistrationDate"]).ToString("dd-MM-yyyy"),
                            RegistrationNo = Convert.ToString(drRow["RegistrationNo"]),
                            BranchId = Convert.ToInt32(drRow["BranchId"]),
                            TransactionType = Convert.ToString(drRow["TrasactionType"]),
                            CurrentClassId = Convert.ToInt32(drRow["CurrentClassId"]),
                            BranchName = Convert.ToString(drRow["BranchName"]),
                            BranchAddressLine1 = Convert.ToString(drRow["BranchAddressLine1"]),
                            BranchAddressLine2 = Convert.ToString(drRow["BranchAddressLine2"]),
                            BranchMobile1 = Convert.ToString(drRow["BranchMobile1"]),
                            BranchMobile2 = Convert.ToString(drRow["BranchMobile2"]),
                            AffilatedBy = Convert.ToString(drRow["AffilatedBy"]),
                            BranchRegistrationNo = Convert.ToString(drRow["BranchRegistrationNo"]),
                            ClassMasterName = Convert.ToString(drRow["ClassMasterName"]),
                            Amount = Convert.ToString(drRow["Amount"]),
                            BankName = Convert.ToString(drRow["BankName"]),
                            ChequeNo = Convert.ToString(drRow["ChequeNo"]),
                        });

                    }
                }
                // The procedure's code and message are returned unchanged along with the list,
                // which may be empty.
                return new ResponseStudentRegistration() { responseCode = strErrorCode, responseMessage = strErrorMessage, responseObject = objStudentRegistrationList };
            }
            catch (Exception ex)
            {
                StackTrace objST = new StackTrace();
                return new ResponseStudentRegistration() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        public ResponseStudentRegistration SaveUpdateStudentRegistrationFORDPS(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudentRegistration, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            ResponseStudentRegistration obj = null;
            try
            {
                Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                String strConnectionString = (string)appSettings["ConnectionString"];
                CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);

                System.Data.DataSet ds = new System.Data.DataSet();
                string[] strTableNames = { "StudentMaster" };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // Input and output as in SaveUpdateStudentRegistration. The value present after
                // execution is the one returned.
                param.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentRegistration.StudentEnquiryMasterId, ParameterDirection.InputOutput);
                param.Add("@BranchId", DbType.Int32, objStudentRegistration.BranchId, ParameterDirection.Input);
                param.Add("@StudentName", DbType.String, objStudentRegistration.StudentName, ParameterDirection.Input);
                param.Add("@FatherName", DbType.String, objStudentRegistration.FatherName, ParameterDirection.Input);
                param.Add("@MotherName", DbType.String, objStudentRegistration.MotherName, ParameterDirection.Input);
                if (!string.IsNullOrEmpty(objStudentRegistration.DOB))
                {
                    DateTime fdate = DateTime.ParseExact(objStudentRegistration.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@DOB", DbType.String, fdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                param.Add("@AadharNumber", DbType.String, objStudentRegistration.AadharNumber, ParameterDirection.Input);
                param.Add("@Gender", DbType.Int32, objStudentRegistration.GenderId, ParameterDirection.Input);
                param.Add("@ClassIdEnquiryFor", DbType.Int32, objStudentRegistration.ClassIdEnquiryFor, ParameterDirection.Input);
                param.Add("@MobileNo1", DbType.String, objStudentRegistration.MobileNo1, ParameterDirection.Input);
                param.Add("@MobileNo2", DbType.String, objStudentRegistration.MobileNo2, ParameterDirection.Input);
                param.Add("@LandlineNo", DbType.String, objStudentRegistration.LandlineNo, ParameterDirection.Input);
                // As in the other save method, @RegistDate is filled from EnquiryDate, and an
                // empty value sends DBNull.
                if (!string.IsNullOrEmpty(objStudentRegistration.EnquiryDate))
                {
                    DateTime fdate = DateTime.ParseExact(objStudentRegistration.EnquiryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@RegistDate", DbType.String, fdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@RegistDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                param.Add("@CategoryId", DbType.Int32, objStudentRegistration.CategoryId, ParameterDirection.Input);
                param.Add("@SubCategory", DbType.String, objStudentRegistration.SubCategory, ParameterDirection.Input);
                param.Add("@IsEWS", DbType.String, objStudentRegistration.EWS, ParameterDirection.Input);
                param.Add("@ReferalBy", DbType.String, objStudentRegistration.ReferalBy, ParameterDirection.Input);
                param.Add("@CityId", DbType.Int32, objStudentRegistration.CityId, ParameterDirection.Input);
                param.Add("@Pincode", DbType.String, objStudentRegistration.Pincode, ParameterDirection.Input);
                param.Add("@AddressLine1", DbType.String, objStudentRegistration.AddressLine1, ParameterDirection.Input);
                param.Add("@AddressLine2", DbType.String, objStudentRegistration.AddressLine2, ParameterDirection.Input);
                param.Add("@FatherJob", DbType.String, objStudentRegistration.FatherJob, ParameterDirection.Input);
                param.Add("@FatherMaxQualification", DbType.String, objStudentRegistration.FatherMaxQualification, ParameterDirection.Input);
                param.Add("@MotherJob", DbType.String, objStudentRegistration.MotherJob, ParameterDirection.Input);
                param.Add("@MotherMaxQualification", DbType.String, objStudentRegistration.MotherMaxQualification, ParameterDirection.Input);
                param.Add("@FatherAadharNo", DbType.String, objStudentRegistration.FatherAadharNo, ParameterDirection.Input);
                param.Add("@MotherAadharNo", DbType.String, objStudentRegistration.MotherAadharNo, ParameterDirection.Input);
                param.Add("@FamilyId", DbType.String, objStudentRegistration.FamilyId, ParameterDirection.Input);
                if (!string.IsNullOrEmpty(objStudentRegistration.AnniversaryDate))
                {
                    DateTime fdate = DateTime.ParseExact(objStudentRegistration.AnniversaryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@AnniversaryDate", DbType.String, fdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@AnniversaryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                param.Add("@BankAccountNo", DbType.String, objStudentRegistration.BankAccountNo, ParameterDirection.Input);
                param.Add("@CurrentClassId", DbType.Int32, objStudentRegistration.CurrentClassId, ParameterDirection.Input);
                param.Add("@CurrentSchoolName", DbType.String, objStudentRegistration.CurrentSchoolName, ParameterDirection.Input);
                param.Add("@CurrentClassPercentage", DbType.String, objStudentRegistration.CurrentClassPercentage, ParameterDirection.Input);
                param.Add("@ShiftPreference", DbType.Int32, objStudentRegistration.ShiftPreferenceId, ParameterDirection.Input);
                param.Add("@SpecialTalent", DbType.String, objStudentRegistration.SpecialTalent, ParameterDirection.Input);
                param.Add("@SpecialProblemId", DbType.Int32, objStudentRegistration.SpecialProblemId, ParameterDirection.Input);
                param.Add("@EnquiryDescription", DbType.String, objStudentRegistration.EnquiryDescription, ParameterDirection.Input);
                param.Add("@TransactionType", DbType.String, objStudentRegistration.TransactionType, ParameterDirection.Input);
                // An empty Amount becomes "0" and a null one passes through, as in the other save
                // method.
                param.Add("@Amount", DbType.String, (objStudentRegistration.Amount == "" ? "0" : objStudentRegistration.Amount), ParameterDirection.Input);
                param.Add("@BankName", DbType.String, objStudentRegistration.BankName, ParameterDirection.Input);
                param.Add("@ChequeNo", DbType.String, objStudentRegistration.ChequeNo, ParameterDirection.Input);
                param.Add("@Remarks", DbType.String, objStudentRegistration.Remarks, ParameterDirection.Input);
                param.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                param.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                param.Add("@Email", DbType.String, objStudentRegistration.Email, ParameterDirection.Input);

                param.Add("@FatherAnnualIncome", DbType.String, objStudentRegistration.FatherAnnualIncome, ParameterDirection.Input);
                param.Add("@MotherAnnualIncome", DbType.String, objStudentRegistration.MotherAnnualIncome, ParameterDirection.Input);
                param.Add("@Reference", DbType.String, objStudentRegistration.Reference, ParameterDirection.Input);
                param.Add("@AlreadyStudyingStudent", DbType.String, objStudentRegistration.AlreadyStudyingStudent, ParameterDirection.Input);
                param.Add("@AlreadyStudyingStudentClass", DbType.String, objStudentRegistration.AlreadyStudyingStudentClass, ParameterDirection.Input);
                param.Add("@AlreadyStudentYearOfJoining", DbType.String, objStudentRegistration.AlreadyStudentYearOfJoining, ParameterDirection.Input);
                param.Add("@RelationShipWithAlreadyStudyingStudent", DbType.String, objStudentRegistration.RelationShipWithAlreadyStudyingStudent, ParameterDirection.Input);
                param.Add("@IntrestedStudent1", DbType.String, objStudentRegistration.IntrestedStudent1, ParameterDirection.Input);
                param.Add("@IntrestedStudent1MobileNo", DbType.String, objStudentRegistration.IntrestedStudent1MobileNo, ParameterDirection.Input);
                param.Add("@IntrestedStudent2", DbType.String, objStudentRegistration.IntrestedStudent2, ParameterDirection.Input);
                param.Add("@IntrestedStudent2MobileNo", DbType.String, objStudentRegistration.IntrestedStudent2MobileNo, ParameterDirection.Input);
                param.Add("@AdvisorName", DbType.String, objStudentRegistration.AdvisorName, ParameterDirection.Input);
                param.Add("@ContactedAgain", DbType.String, objStudentRegistration.ContactedAgain, ParameterDirection.Input);
                param.Add("@TotalFee", DbType.String, objStudentRegistration.TotalFee, ParameterDirection.Input);

                param.Add("@AdmissionStatusNew", DbType.String, objStudentRegistration.AdmissionStatusNew, ParameterDirection.Input);

                // FeeGroup is the only parameter this method adds over
                // SaveUpdateStudentRegistration. It is sent as text exactly as the caller set it.
                param.Add("@FeeGroup", DbType.String, objStudentRegistration.FeeGroup, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The procedure runs without a result set being read. The output parameters carry
                // the outcome.
                _cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateStudentRegistrationFORDPS", param);
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                string strStudentEnquiryMasterId = Convert.ToString(param.GetOutputParamValue("@StudentEnquiryMasterId"));


                List<BusinessLayer.VALRIVEX.BO.StudentRegistration> objStudentRegistrationList = new List<BusinessLayer.VALRIVEX.BO.StudentRegistration>();
                // An empty id output throws in Convert.ToInt32 and sends the call to the catch, as
                // in the other save method.
                objStudentRegistrationList.Add(new BusinessLayer.VALRIVEX.BO.StudentRegistration()
                {
                    StudentEnquiryMasterId = Convert.ToInt32(strStudentEnquiryMasterId),

                });

                obj = new ResponseStudentRegistration();
                obj.responseCode = strErrorCode;
                obj.responseMessage = strErrorMessage;
                obj.responseObject = objStudentRegistrationList;

            }
            catch (Exception ex)
            {
                obj = new ResponseStudentRegistration();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            return obj;
        }


        /// <summary>
        /// Uses the same filters, paging values and row mapping as GetDeleteStudentRegList but
        /// calls SP_GETDelStudentRegisterListFORDPS. It also reads FeeGroup and FeeGroupName.
        /// </summary>
        public ResponseStudentRegistration GetDeleteStudentRegListFORDPS(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudentRegistration, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                String strConnectionString = (string)appSettings["ConnectionString"];
                CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);

                System.Data.DataSet ds = new System.Data.DataSet();
                string[] strTableNames = { "StudentMaster" };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                param.Add("@PageSize", DbType.Int32, objCommon.PageSize, ParameterDirection.Input);
                param.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                param.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentRegistration.StudentEnquiryMasterId, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objStudentRegistration.BranchId, ParameterDirection.Input);
                // FromDate and ToDate are optional and independent. Each is rewritten from
                // dd-MM-yyyy to yyyy-MM-dd, or sent as DBNull when empty.
                if (!string.IsNullOrEmpty(objStudentRegistration.FromDate))
                {
                    DateTime fdate = DateTime.ParseExact(objStudentRegistration.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@FromDate", DbType.String, fdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                if (!string.IsNullOrEmpty(objStudentRegistration.ToDate))
                {
                    DateTime tdate = DateTime.ParseExact(objStudentRegistration.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    param.Add("@ToDate", DbType.String, tdate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                param.Add("@ClassId", DbType.Int32, objStudentRegistration.ClassIdEnquiryFor, ParameterDirection.Input);
                param.Add("@SchoolId", DbType.Int32, objStudentRegistration.SchoolId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelStudentRegisterListFORDPS", ds, strTableNames, param);
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.StudentRegistration> objStudentRegistrationList = new List<BusinessLayer.VALRIVEX.BO.StudentRegistration>();
                // Rows are mapped only when exactly one result set comes back. Otherwise an empty
                // list is returned with the procedure's code and message.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow drRow in ds.Tables[0].Rows)
                    {
                        // The null rules are the same as in GetDeleteStudentRegList. In addition,
                        // FeeGroup and FeeGroupName become "" when DBNull. Both columns must exist
                        // in this procedure's result, or the row indexer throws and the call ends
                        // in the catch.
                        objStudentRegistrationList.Add(new BusinessLayer.VALRIVEX.BO.StudentRegistration
                        {
                            BranchId = Convert.ToInt32(drRow["BranchId"]),
                            BranchName = Convert.ToString(drRow["BranchName"]),
                            StudentEnquiryMasterId = Convert.ToInt32(drRow["StudentEnquiryMasterId"]),
                            EnquiryMasterCode = Convert.ToString(drRow["EnquiryMasterCode"]),
                            StudentName = Convert.ToString(drRow["StudentName"]),
                            FatherName = Convert.ToString(drRow["FatherName"]),
                            MotherName = Convert.ToString(drRow["MotherName"]),
                            DOB = drRow["DOB"] == DBNull.Value || drRow["DOB"] == null ? null : Convert.ToDateTime(drRow["DOB"]).ToString("dd-MM-yyyy"),
                            AadharNumber = Convert.ToString(drRow["AadharNumber"]),
                            GenderId = Convert.ToInt32(drRow["GenderId"] is DBNull ? 0 : drRow["GenderId"]),
                            Gender = Convert.ToString(drRow["Gender"]),
                            ClassIdEnquiryFor = Convert.ToInt32(drRow["ClassIdEnquiryFor"] is DBNull ? 0 : drRow["ClassIdEnquiryFor"]),
                            ClassEnquiryFor = Convert.ToString(drRow["ClassEnquiryFor"] is DBNull ? "" : drRow["ClassEnquiryFor"]),
                            MobileNo1 = Convert.ToString(drRow["MobileNo1"]),
                            MobileNo2 = Convert.ToString(drRow["MobileNo2"]),
                            LandlineNo = Convert.ToString(drRow["LandlineNo"]),
                            EnquiryDate = drRow["EnquiryDate"] == DBNull.Value || drRow["EnquiryDate"] == null ? null : Convert.ToDateTime(drRow["EnquiryDate"]).ToString("dd-MM-yyyy"),
                            CategoryId = Convert.ToInt32(drRow["CategoryCode"] is DBNull ? 0 : drRow["CategoryCode"]),
                            Category = Convert.ToString(drRow["CategoryName"]),
                            SubCategory = Convert.ToString(drRow["SubCategory"]),
                            EWS = Convert.ToString(drRow["IsEWS"]),
                            ReferalBy = Convert.ToString(drRow["ReferalBy"]),
                            Country = Convert.ToString(drRow["CountryName"]),
                            CountryId = Convert.ToInt32(drRow["CountryMasterId"] is DBNull ? 0 : drRow["CountryMasterId"]),
                            State = Convert.ToString(drRow["StateName"]),
                            StateId = Convert.ToInt32(drRow["StateMasterId"] is DBNull ? 0 : drRow["StateMasterId"]),
                            City = Convert.ToString(drRow["CityName"]),
                            CityId = Convert.ToInt32(drRow["CityId"] is DBNull ? 0 : drRow["CityId"]),
                            Pincode = Convert.ToString(drRow["PinCode"]),
                            AddressLine1 = Convert.ToString(drRow["AddressLine1"]),
                            AddressLine2 = Convert.ToString(drRow["AddressLine2"]),
                            FatherJob = Convert.ToString(drRow["FatherJobName"]),
                            FatherMaxQualification = Convert.ToString(drRow["FatherMaxQualName"]),
                            MotherJob = Convert.ToString(drRow["MotherJobName"]),
                            MotherMaxQualification = Convert.ToString(drRow["MotherMaxQualName"]),
                            FatherAadharNo = Convert.ToString(drRow["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(drRow["MotherAadharNo"]),
                            FamilyId = Convert.ToString(drRow["FamilyId"]),
                            AnniversaryDate = drRow["anniversaryDate"] == DBNull.Value || drRow["anniversaryDate"] == null ? null : Convert.ToDateTime(drRow["anniversaryDate"]).ToString("dd-MM-yyyy"),
                            BankAccountNo = Convert.ToString(drRow["ParentsAccountNumber"]),
                            CurrentClass = Convert.ToString(drRow["CurrentClassName"] is DBNull ? "" : drRow["CurrentClassName"]),
                            CurrentClassId = Convert.ToInt32(drRow["CurrentClassId"] is DBNull ? 0 : drRow["CurrentClassId"]),
                            CurrentClassPercentage = Convert.ToString(drRow["CurrentClassPercentage"]),
                            CurrentSchoolName = Convert.ToString(drRow["CurrentSchoolName"]),
                            ShiftPreferenceId = Convert.ToInt32(drRow["ShiftPreferenceId"] is DBNull ? 0 : drRow["ShiftPreferenceId"]),
                            ShiftPreference = Convert.ToString(drRow["ShiftPreference"]),
                            SpecialTalent = Convert.ToString(drRow["TalentName"]),
                            SpecialProblem = Convert.ToString(drRow["ProblemName"]),
                            SpecialProblemId = Convert.ToInt32(drRow["ProblemCode"] is DBNull ? 0 : drRow["ProblemCode"]),
                            EnquiryDescription = Convert.ToString(drRow["EnquiryDescription"]),
                            IsActive = Convert.ToInt32(drRow["IsActive"]),
                            AdmissionStatus = Convert.ToInt32(drRow["AdmissionStatus"]),
                            IsRegistrationActive = Convert.ToInt32(drRow["IsRegistrationActive"]),
                            RegistrationDate = Convert.ToDateTime(drRow["RegistrationDate"]).ToString("dd-MM-yyyy"),
                            RegistrationNo = Convert.ToString(drRow["RegistrationNo"]),
                            IsRegistration = Convert.ToInt32(drRow["IsRegistration"]),
                            IsAdmission = Convert.ToInt32(drRow["IsAdmission"]),
                            AdmissionDate = drRow["AdmissionDate"] == DBNull.Value || drRow["AdmissionDate"] == null ? "" : Convert.ToDateTime(drRow["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            TransactionTypeId = Convert.ToInt32(drRow["TransactionTypeId"] == DBNull.Value || drRow["TransactionTypeId"] == null ? 0 : drRow["TransactionTypeId"]),
                            TransactionType = Convert.ToString(drRow["TransactionType"] == DBNull.Value || drRow["TransactionType"] == null ? "" : drRow["TransactionType"]),
                            Amount = Convert.ToString(drRow["Amount"] == DBNull.Value || drRow["Amount"] == null ? "" : drRow["Amount"]),
                            BankName = Convert.ToString(drRow["BankName"] == DBNull.Value || drRow["BankName"] == null ? "" : drRow["BankName"]),
                            ChequeNo = Convert.ToString(drRow["ChequeNo"] == DBNull.Value || drRow["ChequeNo"] == null ? "" : drRow["ChequeNo"]),
                            Remarks = Convert.ToString(drRow["Remarks"] == DBNull.Value || drRow["Remarks"] == null ? "" : drRow["Remarks"]),
                            AdmissionNo = Convert.ToString(drRow["AdmissionNo"] == DBNull.Value || drRow["AdmissionNo"] == null ? "" : drRow["AdmissionNo"]),
                            FeeGroup = Convert.ToString(drRow["FeeGroup"] == DBNull.Value || drRow["FeeGroup"] == null ? "" : drRow["FeeGroup"]),
                            FeeGroupName = Convert.ToString(drRow["FeeGroupName"] == DBNull.Value || drRow["FeeGroupName"] == null ? "" : drRow["FeeGroupName"])
                        });
                    }
                }
                // The procedure's code and message are returned, and an empty list is not turned
                // into an error.
                return new ResponseStudentRegistration() { responseCode = strErrorCode, responseMessage = strErrorMessage, responseObject = objStudentRegistrationList };
            }
            catch (Exception ex)
            {
                StackTrace objST = new StackTrace();
                return new ResponseStudentRegistration() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

    
        /// <summary>
        /// Asks [valbefen].[GenerateAdmissionNoSOLROTIA] to generate an admission number for one
        /// enquiry. Only the code and message come back. objCommon is not used.
        /// </summary>
        public ResponseStudentRegistration GenerateAdmissionNoSolrotia(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudentRegistration, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            // These lines run before the try. A missing "Setting" entry or a missing HTTP context
            // throws to the caller rather than producing a code "0" response.
            Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
            String strConnectionString = (string)appSettings["ConnectionString"];
            CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);
            ResponseStudentRegistration obj = null;
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();
                string[] strTableNames = { "RegistrationPayment" };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // The enquiry id is the only input. No branch or user id is sent.
                param.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentRegistration.StudentEnquiryMasterId, ParameterDirection.Input);

                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // This procedure name carries the valbefen schema, unlike the bare names most
                // methods here use. ExecuteDBQuery reads no result set.
                _cmdExecutor.ExecuteDBQuery(CommandType.StoredProcedure, "[valbefen].[GenerateAdmissionNoSOLROTIA]", param);
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                obj = new ResponseStudentRegistration();
                obj.responseCode = strErrorCode;
                obj.responseMessage = strErrorMessage;
                // No rows are read in this method. responseObject is the shared
                // instance\'s list, which no call fills.
                obj.responseObject = objStudentRegistrationList;

            }
            catch (Exception ex)
            {
                // Any exception during execution gives code "0", the exception message and a null
                // list.
                obj = new ResponseStudentRegistration();
                obj.responseCode = "0";
                obj.responseMessage = ex.Message;
                obj.responseObject = null;
                return obj;
            }
            return obj;
        }


        /// <summary>
        /// Reads the last admission numbers for a branch from
        /// [valbefen].[GetLastAdmissionNoSOLROTIA]. Each row carries two text values, AdmBoarder and
        /// AdmScholars. objCommon is not used.
        /// </summary>
        public ResponseStudentRegistration GetLastAdmnoSolrotia(BusinessLayer.VALRIVEX.BO.StudentRegistration objStudentRegistration, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                // Unlike GenerateAdmissionNoSolrotia, the settings lookup here sits inside the
                // try. A missing setting therefore becomes a code "0" response.
                Hashtable appSettings = (Hashtable)HttpContext.Current.Application["Setting"];
                String strConnectionString = (string)appSettings["ConnectionString"];
                CommandExecutor _cmdExecutor = new CommandExecutor(strConnectionString, true);

                System.Data.DataSet ds = new System.Data.DataSet();
                string[] strTableNames = { "StudentMaster" };

                SpParameters param = new SpParameters(RdbmsType.SqlServer);
                // Only the branch id is sent. The school id and the dates on
                // objStudentRegistration play no part.
                param.Add("@BranchId", DbType.Int32, objStudentRegistration.BranchId, ParameterDirection.Input);
           
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                _cmdExecutor.ExecuteDataSet(CommandType.StoredProcedure, "[valbefen].[GetLastAdmissionNoSOLROTIA]", ds, strTableNames, param);
                string strErrorCode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string strErrorMessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.StudentRegistration> objStudentRegistrationList = new List<BusinessLayer.VALRIVEX.BO.StudentRegistration>();
                // Rows are mapped only for exactly one result set. With no result set or several,
                // the list is empty.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow drRow in ds.Tables[0].Rows)
                    {
                        // Both values are read as text, so a DBNull in either becomes "". A
                        // missing column throws and ends in the catch. Every other property of the
                        // object keeps its default.
                        objStudentRegistrationList.Add(new BusinessLayer.VALRIVEX.BO.StudentRegistration
                        {
                            AdmBoarder = Convert.ToString(drRow["AdmBoarder"]),
                            AdmScholars = Convert.ToString(drRow["AdmScholars"]),
                        });
                    }
                }
                // The procedure's code and message are returned with the list unchanged.
                return new ResponseStudentRegistration() { responseCode = strErrorCode, responseMessage = strErrorMessage, responseObject = objStudentRegistrationList };
            }
            catch (Exception ex)
            {
                StackTrace objST = new StackTrace();
                // Any exception here gives code "0", the exception message and a null list.
                return new ResponseStudentRegistration() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }

    }
}
