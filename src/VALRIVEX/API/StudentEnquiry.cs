/*
 * Business-layer access to SQL Server stored procedures for student enquiries. It can list
 * enquiries with filters, count enquiries per day over a date range, list all enquiries of one
 * day, save or update one enquiry, bulk-import spreadsheet rows through a table-valued parameter,
 * and convert an enquiry into a registration. Each method follows one path: build a
 * CommandExecutor from the connection string in the application's "Setting" Hashtable, fill
 * SpParameters including the @Rcode and @Rmessage outputs, run the procedure, then wrap the code,
 * the message and any mapped rows in a response object. Dates arrive as dd-MM-yyyy text, are sent
 * to the database as yyyy-MM-dd text, and are read back as dd-MM-yyyy again. Most failures are
 * turned into a response with code "0" and the exception message rather than rethrown. One shared
 * instance is handed out by _getInstance, and each call builds its parameters and results afresh.
 */
using BusinessLayer.VALRIVEX.BO;
using BusinessLayer.CommonClass;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public class StudentEnquiry : Common
    {
        /// <summary>
        /// Backing field for _getInstance; it stays null until that property is first read.
        /// </summary>
        static StudentEnquiry studentenquiry;
        /// <summary>
        /// Creates one StudentEnquiry on first access and returns that same object on every later
        /// access, so all callers in the application domain share it.
        /// </summary>
        public static StudentEnquiry _getInstance
        {
            get
            {
                if (studentenquiry == null)
                {
                    studentenquiry = new StudentEnquiry();
                }
                return studentenquiry;
            }
        }
        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private List<BO.StudentEnquiry> objStudentEnquiryList { get; set; }
        /// <summary>
        /// Handed back as responseObject by ConvertToRegistration and
        /// ConvertToRegistrationSOLROTIA; neither method fills it before returning it, so those
        /// responses carry whatever it holds on the shared instance.
        /// </summary>
        private List<BO.StudentRegistration> objStudentRegistrationList { get; set; }

        #region Student Enquiry Delete

        public ResponseStudentEnquiry GetDeleteStudentEnquiryList(BO.StudentEnquiry objStudentEnquiry, BO.Common objCommon)
        {
            try
            {
                // The connection string comes from the application-wide "Setting" Hashtable; if
                // there is no current HttpContext or no "Setting" entry, this line throws and the
                // catch below turns that into a code "0" response.
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet dsResult = new DataSet();

                // Names the one expected result table "StudentMaster"; the mapping below reads it
                // by index 0, not by this name.
                string[] TableNames = new string[] {
                    "StudentMaster"
                };

                //Parameters of Student Master
                SpParameters sqlParameters = new SpParameters(RdbmsType.SqlServer);
                // Action and PageSize come from objCommon rather than from the enquiry object and
                // are forwarded unchanged.
                sqlParameters.Add("@Action", DbType.String, objCommon.Action, ParameterDirection.Input);
                sqlParameters.Add("@PageSize", DbType.Int32, objCommon.PageSize, ParameterDirection.Input);

                sqlParameters.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentEnquiry.StudentEnquiryMasterId, ParameterDirection.Input);
                sqlParameters.Add("@BranchId", DbType.Int32, objStudentEnquiry.BranchId, ParameterDirection.Input);
                // The class filter is taken from ClassIdEnquiryFor, not from CurrentClassId.
                sqlParameters.Add("@ClassId", DbType.Int32, objStudentEnquiry.ClassIdEnquiryFor, ParameterDirection.Input);
                sqlParameters.Add("@SchoolId", DbType.Int32, objStudentEnquiry.SchoolId, ParameterDirection.Input);
                // The output parameters start as 0 and an empty string and are read back only
                // after the procedure has run.
                sqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // Runs the procedure into dsResult; the two outputs are read only after this call
                // returns.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETDelStudentEnquiryList", dsResult, TableNames, sqlParameters);

                // Both outputs are turned into strings, so responseCode carries the Int16 value as
                // text.
                var Rcode = Convert.ToString(sqlParameters.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sqlParameters.GetOutputParamValue("@Rmessage"));

                // Declared before the table check so that a result of an unexpected shape still
                // returns an empty list, not null.
                List<BO.StudentEnquiry> objStudentEnquiryList = new List<BO.StudentEnquiry>();

                // A result with zero tables or with more than one table leaves the list empty,
                // while the procedure's code and message are still returned unchanged.
                if ((dsResult != null) && (dsResult.Tables.Count == 1))
                {
                    foreach (DataRow drStudList in dsResult.Tables[0].Rows)
                    {
                        // Columns read with a bare Convert.ToInt32 (BranchId, GenderId,
                        // CategoryCode, the country, state and city ids, ShiftPreferenceId,
                        // ProblemCode and the status flags) must not be DBNull, because converting
                        // DBNull to Int32 throws and the whole call ends in the catch. A bare
                        // Convert.ToString gives an empty string for DBNull. DOB, EnquiryDate and
                        // anniversaryDate become dd-MM-yyyy text, or null when the column is
                        // DBNull. ClassIdEnquiryFor and CurrentClassId default to 0, and their
                        // names to an empty string.
                        objStudentEnquiryList.Add(new BO.StudentEnquiry()
                        {
                            BranchId = Convert.ToInt32(drStudList["BranchId"]),
                            BranchName = Convert.ToString(drStudList["BranchName"]),
                            StudentEnquiryMasterId = Convert.ToInt32(drStudList["StudentEnquiryMasterId"]),
                            EnquiryMasterCode = Convert.ToString(drStudList["EnquiryMasterCode"]),
                            StudentName = Convert.ToString(drStudList["StudentName"]),
                            FatherName = Convert.ToString(drStudList["FatherName"]),
                            MotherName = Convert.ToString(drStudList["MotherName"]),
                            DOB = drStudList["DOB"] == DBNull.Value || drStudList["DOB"] == null ? null : Convert.ToDateTime(drStudList["DOB"]).ToString("dd-MM-yyyy"),
                            AadharNumber = Convert.ToString(drStudList["AadharNumber"]),
                            GenderId = Convert.ToInt32(drStudList["GenderId"]),
                            Gender = Convert.ToString(drStudList["Gender"]),
                            ClassIdEnquiryFor = Convert.ToInt32(drStudList["ClassIdEnquiryFor"] is DBNull ? 0 : drStudList["ClassIdEnquiryFor"]),
                            ClassEnquiryFor = Convert.ToString(drStudList["ClassEnquiryFor"] is DBNull ? "" : drStudList["ClassEnquiryFor"]),
                            MobileNo1 = Convert.ToString(drStudList["MobileNo1"]),
                            MobileNo2 = Convert.ToString(drStudList["MobileNo2"]),
                            LandlineNo = Convert.ToString(drStudList["LandlineNo"]),
                            EnquiryDate = drStudList["EnquiryDate"] == DBNull.Value || drStudList["EnquiryDate"] == null ? null : Convert.ToDateTime(drStudList["EnquiryDate"]).ToString("dd-MM-yyyy"),
                            CategoryId = Convert.ToInt32(drStudList["CategoryCode"]),
                            Category = Convert.ToString(drStudList["CategoryName"]),
                            SubCategory = Convert.ToString(drStudList["SubCategory"]),
                            EWS = Convert.ToString(drStudList["IsEWS"]),
                            ReferalBy = Convert.ToString(drStudList["ReferalBy"]),
                            Country = Convert.ToString(drStudList["CountryName"]),
                            CountryId = Convert.ToInt32(drStudList["CountryMasterId"]),
                            State = Convert.ToString(drStudList["StateName"]),
                            StateId = Convert.ToInt32(drStudList["StateMasterId"]),
                            City = Convert.ToString(drStudList["CityName"]),
                            CityId = Convert.ToInt32(drStudList["CityId"]),
                            Pincode = Convert.ToString(drStudList["PinCode"]),
                            AddressLine1 = Convert.ToString(drStudList["AddressLine1"]),
                            AddressLine2 = Convert.ToString(drStudList["AddressLine2"]),
                            FatherJob = Convert.ToString(drStudList["FatherJobName"]),
                            FatherMaxQualification = Convert.ToString(drStudList["FatherMaxQualName"]),
                            MotherJob = Convert.ToString(drStudList["MotherJobName"]),
                            MotherMaxQualification = Convert.ToString(drStudList["MotherMaxQualName"]),
                            FatherAadharNo = Convert.ToString(drStudList["FatherAadharNo"]),
                            MotherAadharNo = Convert.ToString(drStudList["MotherAadharNo"]),
                            FamilyId = Convert.ToString(drStudList["FamilyId"]),
                            AnniversaryDate = drStudList["anniversaryDate"] == DBNull.Value || drStudList["anniversaryDate"] == null ? null : Convert.ToDateTime(drStudList["anniversaryDate"]).ToString("dd-MM-yyyy"),
                            BankAccountNo = Convert.ToString(drStudList["ParentsAccountNumber"]),
                            CurrentClass = Convert.ToString(drStudList["CurrentClassName"] is DBNull ? "" : drStudList["CurrentClassName"]),
                            CurrentClassId = Convert.ToInt32(drStudList["CurrentClassId"] is DBNull ? 0 : drStudList["CurrentClassId"]),
                            CurrentClassPercentage = Convert.ToString(drStudList["CurrentClassPercentage"]),
                            CurrentSchoolName = Convert.ToString(drStudList["CurrentSchoolName"]),
                            ShiftPreferenceId = Convert.ToInt32(drStudList["ShiftPreferenceId"]),
                            ShiftPreference = Convert.ToString(drStudList["ShiftPreference"]),
                            SpecialTalent = Convert.ToString(drStudList["TalentName"]),
                            SpecialProblem = Convert.ToString(drStudList["ProblemName"]),
                            SpecialProblemId = Convert.ToInt32(drStudList["ProblemCode"]),
                            EnquiryDescription = Convert.ToString(drStudList["EnquiryDescription"]),
                            IsActive = Convert.ToInt32(drStudList["IsActive"]),
                            RegistrationStatus = Convert.ToInt32(drStudList["RegistrationStatus"]),
                            AdmissionStatus = Convert.ToInt32(drStudList["AdmissionStatus"]),
                            FollowUP1 = Convert.ToString(drStudList["FollowUP1"]),
                            FollowUP2 = Convert.ToString(drStudList["FollowUP2"]),
                            FollowUP3 = Convert.ToString(drStudList["FollowUP3"]),
                        });
                    }

                }
                // On success the procedure's code and message pass through as they are, together
                // with the mapped list, which may be empty.
                ResponseStudentEnquiry response = new ResponseStudentEnquiry
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objStudentEnquiryList
                };
                return response;
            }
            catch (Exception ex)
            {
                // The failure response has code "0", the exception message and a null
                // responseObject, so callers must check for null before reading the list.
                ResponseStudentEnquiry response = new ResponseStudentEnquiry
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return response;
            }

        }

        #endregion



        /// <summary>
        /// Returns one item per row of SP_GETDatewiseStudentEnquiryCountList for a branch and
        /// school between FromDate and ToDate. Each item carries only an EnquiryDate and a Total,
        /// and RecordCount equals the number of rows. An empty result is reported as code "0" with
        /// "Data Not Found !!!" and an empty list. Exceptions also use code "0", so only the
        /// message and whether responseObject is null tell the two cases apart.
        /// </summary>
        public ResponseStudentEnquiry GetDateWiseStudentEnquiryCountList(BO.StudentEnquiry objStudentEnquiry)
        {

            // Created before the try so that every branch, including the catch, fills and returns
            // this same object.
            ResponseStudentEnquiry response = new ResponseStudentEnquiry();
            try
            {
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet dsResult = new DataSet();

                string[] TableNames = new string[] {
                    "StudentMaster"
                };

                SpParameters sqlParameters = new SpParameters(RdbmsType.SqlServer);

                sqlParameters.Add("@BranchId", DbType.Int32, objStudentEnquiry.BranchId, ParameterDirection.Input);
                sqlParameters.Add("@SchoolId", DbType.Int32, objStudentEnquiry.SchoolId, ParameterDirection.Input);
                // FromDate must be exact dd-MM-yyyy text; any other format, or null, makes
                // ParseExact throw, and the call returns code "0" with the parse error. The parsed
                // value is sent as yyyy-MM-dd text rather than as a date-typed parameter, so only
                // the order of day, month and year changes.
                var FromDate = DateTime.ParseExact(objStudentEnquiry.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                sqlParameters.Add("@FromDate", DbType.String, FromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                // ToDate follows the same parsing rule; no ordering between FromDate and ToDate is
                // checked before the call.
                var ToDate = DateTime.ParseExact(objStudentEnquiry.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                sqlParameters.Add("@ToDate", DbType.String, ToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                sqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);


                // This procedure name is schema-qualified with [dbo], unlike the one in the delete
                // list; the result still lands in a table named StudentMaster.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[SP_GETDatewiseStudentEnquiryCountList]", dsResult, TableNames, sqlParameters);
                var Rcode = Convert.ToString(sqlParameters.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sqlParameters.GetOutputParamValue("@Rmessage"));
                List<BO.StudentEnquiry> objStudentEnquiryList = new List<BO.StudentEnquiry>();
                if ((dsResult != null))
                {
                    // Indexing Tables[0] throws when the procedure returns no result set, which
                    // ends in the catch rather than in the "Data Not Found" branch.
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drStudList in dsResult.Tables[0].Rows)
                        {

                            // EnquiryDate is copied with Convert.ToString and is not reformatted
                            // to dd-MM-yyyy as in the other lists, so if the column is a date type
                            // its text follows the current culture. Total is also passed on as
                            // text.
                            objStudentEnquiryList.Add(new BO.StudentEnquiry()
                            {
                                EnquiryDate = Convert.ToString(drStudList["EnquiryDate"]),
                                Total = Convert.ToString(drStudList["Total"])
                            });

                        }
                        // Only a non-empty result passes the procedure's own code and message
                        // through; RecordCount then equals the number of rows, so 7 rows give 7
                        // items and RecordCount 7.
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        response.responseObject = objStudentEnquiryList;
                        response.RecordCount = dsResult.Tables[0].Rows.Count;
                    }
                    else
                    {
                        // With zero rows, whatever @Rcode and @Rmessage returned is replaced by
                        // code "0" and a fixed message, and the list is still empty rather than
                        // null.
                        response.responseCode = "0";
                        response.responseMessage = "Data Not Found !!!";
                        response.responseObject = objStudentEnquiryList;
                        response.RecordCount = 0;
                    }

                }
                else
                {
                    response.responseCode = "0";
                    response.responseMessage = "Data Not Found !!!";
                    response.responseObject = objStudentEnquiryList;
                    response.RecordCount = 0;
                }
                return response;
            }
            catch (Exception ex)
            {
                // RecordCount is not set in this branch, and responseObject is null here, unlike
                // in the not-found branches.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }



        }

        /// <summary>
        /// Lists every enquiry recorded on one EnquiryDate for a branch and school through
        /// GetDatewiseStudentEnquiryList, mapping each row the same way GetDeleteStudentEnquiryList
        /// does. Responses follow the count list's rules: the procedure's code and message only
        /// when rows exist, code "0" with "Data Not Found !!!" and an empty list when none do, and
        /// code "0" with the exception text on failure.
        /// </summary>
        public ResponseStudentEnquiry GetDateWiseStudentEnquiryList(BO.StudentEnquiry objStudentEnquiry)
        {

            ResponseStudentEnquiry response = new ResponseStudentEnquiry();
            try
            {
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet dsResult = new DataSet();

                string[] TableNames = new string[] {
                    "StudentMaster"
                };

                //Parameters of Student Master
                SpParameters sqlParameters = new SpParameters(RdbmsType.SqlServer);
                sqlParameters.Add("@BranchId", DbType.Int32, objStudentEnquiry.BranchId, ParameterDirection.Input);
                sqlParameters.Add("@SchoolId", DbType.Int32, objStudentEnquiry.SchoolId, ParameterDirection.Input);
                // EnquiryDate is required here and must be exact dd-MM-yyyy text; empty or
                // malformed input throws in ParseExact instead of being sent as DBNull, which
                // differs from SaveUpdateStudentEnquiry.
                var EnqDate = DateTime.ParseExact(objStudentEnquiry.EnquiryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                sqlParameters.Add("@EnquiryDate", DbType.String, EnqDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                sqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The number of tables is not checked here; Tables[0] below throws if no result
                // set comes back.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "[dbo].[GetDatewiseStudentEnquiryList]",dsResult, TableNames, sqlParameters);
                var Rcode = Convert.ToString(sqlParameters.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sqlParameters.GetOutputParamValue("@Rmessage"));
                List<BO.StudentEnquiry> objStudentEnquiryList = new List<BO.StudentEnquiry>();

                if ((dsResult != null))
                {
                    if (dsResult.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drStudList in dsResult.Tables[0].Rows)
                        {

                            // Uses the same column-to-property mapping and null handling as
                            // GetDeleteStudentEnquiryList, so any change to the row shape must be
                            // made in both places. Int columns without a DBNull guard throw on
                            // null and end the call in the catch.
                            objStudentEnquiryList.Add(new BO.StudentEnquiry()
                            {

                                BranchId = Convert.ToInt32(drStudList["BranchId"]),
                                BranchName = Convert.ToString(drStudList["BranchName"]),
                                StudentEnquiryMasterId = Convert.ToInt32(drStudList["StudentEnquiryMasterId"]),
                                EnquiryMasterCode = Convert.ToString(drStudList["EnquiryMasterCode"]),
                                StudentName = Convert.ToString(drStudList["StudentName"]),
                                FatherName = Convert.ToString(drStudList["FatherName"]),
                                MotherName = Convert.ToString(drStudList["MotherName"]),
                                DOB = drStudList["DOB"] == DBNull.Value || drStudList["DOB"] == null ? null : Convert.ToDateTime(drStudList["DOB"]).ToString("dd-MM-yyyy"),
                                AadharNumber = Convert.ToString(drStudList["AadharNumber"]),
                                GenderId = Convert.ToInt32(drStudList["GenderId"]),
                                Gender = Convert.ToString(drStudList["Gender"]),
                                ClassIdEnquiryFor = Convert.ToInt32(drStudList["ClassIdEnquiryFor"] is DBNull ? 0 : drStudList["ClassIdEnquiryFor"]),
                                ClassEnquiryFor = Convert.ToString(drStudList["ClassEnquiryFor"] is DBNull ? "" : drStudList["ClassEnquiryFor"]),
                                MobileNo1 = Convert.ToString(drStudList["MobileNo1"]),
                                MobileNo2 = Convert.ToString(drStudList["MobileNo2"]),
                                LandlineNo = Convert.ToString(drStudList["LandlineNo"]),
                                EnquiryDate = drStudList["EnquiryDate"] == DBNull.Value || drStudList["EnquiryDate"] == null ? null : Convert.ToDateTime(drStudList["EnquiryDate"]).ToString("dd-MM-yyyy"),
                                CategoryId = Convert.ToInt32(drStudList["CategoryCode"]),
                                Category = Convert.ToString(drStudList["CategoryName"]),
                                SubCategory = Convert.ToString(drStudList["SubCategory"]),
                                EWS = Convert.ToString(drStudList["IsEWS"]),
                                ReferalBy = Convert.ToString(drStudList["ReferalBy"]),
                                Country = Convert.ToString(drStudList["CountryName"]),
                                CountryId = Convert.ToInt32(drStudList["CountryMasterId"]),
                                State = Convert.ToString(drStudList["StateName"]),
                                StateId = Convert.ToInt32(drStudList["StateMasterId"]),
                                City = Convert.ToString(drStudList["CityName"]),
                                CityId = Convert.ToInt32(drStudList["CityId"]),
                                Pincode = Convert.ToString(drStudList["PinCode"]),
                                AddressLine1 = Convert.ToString(drStudList["AddressLine1"]),
                                AddressLine2 = Convert.ToString(drStudList["AddressLine2"]),
                                FatherJob = Convert.ToString(drStudList["FatherJobName"]),
                                FatherMaxQualification = Convert.ToString(drStudList["FatherMaxQualName"]),
                                MotherJob = Convert.ToString(drStudList["MotherJobName"]),
                                MotherMaxQualification = Convert.ToString(drStudList["MotherMaxQualName"]),
                                FatherAadharNo = Convert.ToString(drStudList["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(drStudList["MotherAadharNo"]),
                                FamilyId = Convert.ToString(drStudList["FamilyId"]),
                                AnniversaryDate = drStudList["anniversaryDate"] == DBNull.Value || drStudList["anniversaryDate"] == null ? null : Convert.ToDateTime(drStudList["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                BankAccountNo = Convert.ToString(drStudList["ParentsAccountNumber"]),
                                CurrentClass = Convert.ToString(drStudList["CurrentClassName"] is DBNull ? "" : drStudList["CurrentClassName"]),
                                CurrentClassId = Convert.ToInt32(drStudList["CurrentClassId"] is DBNull ? 0 : drStudList["CurrentClassId"]),
                                CurrentClassPercentage = Convert.ToString(drStudList["CurrentClassPercentage"]),
                                CurrentSchoolName = Convert.ToString(drStudList["CurrentSchoolName"]),
                                ShiftPreferenceId = Convert.ToInt32(drStudList["ShiftPreferenceId"]),
                                ShiftPreference = Convert.ToString(drStudList["ShiftPreference"]),
                                SpecialTalent = Convert.ToString(drStudList["TalentName"]),
                                SpecialProblem = Convert.ToString(drStudList["ProblemName"]),
                                SpecialProblemId = Convert.ToInt32(drStudList["ProblemCode"]),
                                EnquiryDescription = Convert.ToString(drStudList["EnquiryDescription"]),
                                IsActive = Convert.ToInt32(drStudList["IsActive"]),
                                RegistrationStatus = Convert.ToInt32(drStudList["RegistrationStatus"]),
                                AdmissionStatus = Convert.ToInt32(drStudList["AdmissionStatus"]),
                                FollowUP1 = Convert.ToString(drStudList["FollowUP1"]),
                                FollowUP2 = Convert.ToString(drStudList["FollowUP2"]),
                                FollowUP3 = Convert.ToString(drStudList["FollowUP3"]),
                            });

                        }
                        response.responseCode = Rcode;
                        response.responseMessage = Rmessage;
                        response.responseObject = objStudentEnquiryList;
                        // RecordCount is the row count, which always equals the length of
                        // responseObject in this branch.
                        response.RecordCount = dsResult.Tables[0].Rows.Count;
                    }
                    else
                    {
                        // With no rows, the procedure's outputs are dropped in favour of code "0"
                        // and a fixed message.
                        response.responseCode = "0";
                        response.responseMessage = "Data Not Found !!!";
                        response.responseObject = objStudentEnquiryList;
                        response.RecordCount = 0;
                    }

                }
                else
                {
                    response.responseCode = "0";
                    response.responseMessage = "Data Not Found !!!";
                    response.responseObject = objStudentEnquiryList;
                    response.RecordCount = 0;
                }
                return response;
            }
            catch (Exception ex)
            {
                // Only the code, the message and a null list are set here; RecordCount is left
                // unassigned by this branch.
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }



        }

        /// <summary>
        /// Sends every field of one enquiry to SP_AddUpdateSudentEnquiry and returns a one-item
        /// list holding the StudentEnquiryMasterId read back from the procedure. The id travels as
        /// an InputOutput parameter, and whatever value the procedure leaves in it is what the
        /// caller gets back. Blank optional dates are sent as DBNull, and malformed ones abort the
        /// call before the database is reached.
        /// </summary>
        public ResponseStudentEnquiry SaveUpdateStudentEnquiry(BO.StudentEnquiry objStudentEnquiry, BO.Common objCommon)
        {
            // Starts as null and is assigned in both the try and the catch before any return.
            ResponseStudentEnquiry objResponse = null;
            try
            {
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                //Parameters of Student Master
                SpParameters sqlParameters = new SpParameters(RdbmsType.SqlServer);
                // InputOutput: the caller's id goes in, and after the call this same parameter
                // holds the value the procedure set, which is read back below.
                sqlParameters.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentEnquiry.StudentEnquiryMasterId, ParameterDirection.InputOutput);
                sqlParameters.Add("@BranchId", DbType.Int32, objStudentEnquiry.BranchId, ParameterDirection.Input);
                sqlParameters.Add("@StudentName", DbType.String, objStudentEnquiry.StudentName, ParameterDirection.Input);
                sqlParameters.Add("@FatherName", DbType.String, objStudentEnquiry.FatherName, ParameterDirection.Input);
                sqlParameters.Add("@MotherName", DbType.String, objStudentEnquiry.MotherName, ParameterDirection.Input);
                // An empty or null DOB is sent as DBNull. Any other value must be exact
                // dd-MM-yyyy, or ParseExact throws and the save ends with code "0" before anything
                // reaches the database.
                if (!string.IsNullOrEmpty(objStudentEnquiry.DOB))
                {
                    var DOB = DateTime.ParseExact(objStudentEnquiry.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    sqlParameters.Add("@DOB", DbType.String, DOB.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    sqlParameters.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                sqlParameters.Add("@AadharNumber", DbType.String, objStudentEnquiry.AadharNumber, ParameterDirection.Input);
                // Parameter names differ from the property names: @Gender takes the numeric
                // GenderId, and @ShiftPreference below takes ShiftPreferenceId, not the display
                // text.
                sqlParameters.Add("@Gender", DbType.Int32, objStudentEnquiry.GenderId, ParameterDirection.Input);
                sqlParameters.Add("@ClassIdEnquiryFor", DbType.Int32, objStudentEnquiry.ClassIdEnquiryFor, ParameterDirection.Input);
                sqlParameters.Add("@MobileNo1", DbType.String, objStudentEnquiry.MobileNo1, ParameterDirection.Input);
                sqlParameters.Add("@MobileNo2", DbType.String, objStudentEnquiry.MobileNo2, ParameterDirection.Input);
                sqlParameters.Add("@LandlineNo", DbType.String, objStudentEnquiry.LandlineNo, ParameterDirection.Input);
                // EnquiryDate follows the same rule as DOB: blank becomes DBNull, and otherwise
                // day-first text is rewritten year-first.
                if (!string.IsNullOrEmpty(objStudentEnquiry.EnquiryDate))
                {
                    var EnquiryDate = DateTime.ParseExact(objStudentEnquiry.EnquiryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    sqlParameters.Add("@EnquiryDate", DbType.String, EnquiryDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    sqlParameters.Add("@EnquiryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // CategoryId and CityId are sent as integers; for the address only the city id is
                // sent, not the country or state ids that the list methods read back.
                sqlParameters.Add("@CategoryId", DbType.Int32, objStudentEnquiry.CategoryId, ParameterDirection.Input);
                sqlParameters.Add("@SubCategory", DbType.String, objStudentEnquiry.SubCategory, ParameterDirection.Input);
                sqlParameters.Add("@IsEWS", DbType.String, objStudentEnquiry.EWS, ParameterDirection.Input);
                sqlParameters.Add("@ReferalBy", DbType.String, objStudentEnquiry.ReferalBy, ParameterDirection.Input);
                sqlParameters.Add("@CityId", DbType.Int32, objStudentEnquiry.CityId, ParameterDirection.Input);
                sqlParameters.Add("@Pincode", DbType.String, objStudentEnquiry.Pincode, ParameterDirection.Input);
                sqlParameters.Add("@AddressLine1", DbType.String, objStudentEnquiry.AddressLine1, ParameterDirection.Input);
                sqlParameters.Add("@AddressLine2", DbType.String, objStudentEnquiry.AddressLine2, ParameterDirection.Input);
                sqlParameters.Add("@FatherJob", DbType.String, objStudentEnquiry.FatherJob, ParameterDirection.Input);
                sqlParameters.Add("@FatherMaxQualification", DbType.String, objStudentEnquiry.FatherMaxQualification, ParameterDirection.Input);
                sqlParameters.Add("@MotherJob", DbType.String, objStudentEnquiry.MotherJob, ParameterDirection.Input);
                sqlParameters.Add("@MotherMaxQualification", DbType.String, objStudentEnquiry.MotherMaxQualification, ParameterDirection.Input);
                sqlParameters.Add("@FatherAadharNo", DbType.String, objStudentEnquiry.FatherAadharNo, ParameterDirection.Input);
                sqlParameters.Add("@MotherAadharNo", DbType.String, objStudentEnquiry.MotherAadharNo, ParameterDirection.Input);
                sqlParameters.Add("@FamilyId", DbType.String, objStudentEnquiry.FamilyId, ParameterDirection.Input);
                // AnniversaryDate uses the same blank-or-exact-format rule as DOB and EnquiryDate.
                if (!string.IsNullOrEmpty(objStudentEnquiry.AnniversaryDate))
                {
                    var AnniversaryDate = DateTime.ParseExact(objStudentEnquiry.AnniversaryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    sqlParameters.Add("@AnniversaryDate", DbType.String, AnniversaryDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    sqlParameters.Add("@AnniversaryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                sqlParameters.Add("@BankAccountNo", DbType.String, objStudentEnquiry.BankAccountNo, ParameterDirection.Input);
                sqlParameters.Add("@CurrentClassId", DbType.Int32, objStudentEnquiry.CurrentClassId, ParameterDirection.Input);
                sqlParameters.Add("@CurrentSchoolName", DbType.String, objStudentEnquiry.CurrentSchoolName, ParameterDirection.Input);
                sqlParameters.Add("@CurrentClassPercentage", DbType.String, objStudentEnquiry.CurrentClassPercentage, ParameterDirection.Input);
                sqlParameters.Add("@ShiftPreference", DbType.Int32, objStudentEnquiry.ShiftPreferenceId, ParameterDirection.Input);
                sqlParameters.Add("@SpecialTalent", DbType.String, objStudentEnquiry.SpecialTalent, ParameterDirection.Input);
                sqlParameters.Add("@SpecialProblemId", DbType.Int32, objStudentEnquiry.SpecialProblemId, ParameterDirection.Input);
                sqlParameters.Add("@EnquiryDescription", DbType.String, objStudentEnquiry.EnquiryDescription, ParameterDirection.Input);
                // The fields from Email through AdmissionStatusNew are sent as strings, and none
                // of them is among the columns the list methods map back into BO.StudentEnquiry.
                sqlParameters.Add("@Email", DbType.String, objStudentEnquiry.Email, ParameterDirection.Input);
                sqlParameters.Add("@FatherAnnualIncome", DbType.String, objStudentEnquiry.FatherAnnualIncome, ParameterDirection.Input);
                sqlParameters.Add("@MotherAnnualIncome", DbType.String, objStudentEnquiry.MotherAnnualIncome, ParameterDirection.Input);
                sqlParameters.Add("@Reference", DbType.String, objStudentEnquiry.Reference, ParameterDirection.Input);
                sqlParameters.Add("@AlreadyStudyingStudent", DbType.String, objStudentEnquiry.AlreadyStudyingStudent, ParameterDirection.Input);
                sqlParameters.Add("@AlreadyStudyingStudentClass", DbType.String, objStudentEnquiry.AlreadyStudyingStudentClass, ParameterDirection.Input);
                sqlParameters.Add("@AlreadyStudentYearOfJoining", DbType.String, objStudentEnquiry.AlreadyStudentYearOfJoining, ParameterDirection.Input);
                sqlParameters.Add("@RelationShipWithAlreadyStudyingStudent", DbType.String, objStudentEnquiry.RelationShipWithAlreadyStudyingStudent, ParameterDirection.Input);
                sqlParameters.Add("@IntrestedStudent1", DbType.String, objStudentEnquiry.IntrestedStudent1, ParameterDirection.Input);
                sqlParameters.Add("@IntrestedStudent1MobileNo", DbType.String, objStudentEnquiry.IntrestedStudent1MobileNo, ParameterDirection.Input);
                sqlParameters.Add("@IntrestedStudent2", DbType.String, objStudentEnquiry.IntrestedStudent2, ParameterDirection.Input);
                sqlParameters.Add("@IntrestedStudent2MobileNo", DbType.String, objStudentEnquiry.IntrestedStudent2MobileNo, ParameterDirection.Input);
                sqlParameters.Add("@AdvisorName", DbType.String, objStudentEnquiry.AdvisorName, ParameterDirection.Input);
                sqlParameters.Add("@ContactedAgain", DbType.String, objStudentEnquiry.ContactedAgain, ParameterDirection.Input);
                sqlParameters.Add("@TotalFee", DbType.String, objStudentEnquiry.TotalFee, ParameterDirection.Input);
                sqlParameters.Add("@AdmissionStatusNew", DbType.String, objStudentEnquiry.AdmissionStatusNew, ParameterDirection.Input);
                sqlParameters.Add("@FollowUP1", DbType.String, objStudentEnquiry.FollowUP1, ParameterDirection.Input);
                sqlParameters.Add("@FollowUP2", DbType.String, objStudentEnquiry.FollowUP2, ParameterDirection.Input);
                sqlParameters.Add("@FollowUP3", DbType.String, objStudentEnquiry.FollowUP3, ParameterDirection.Input);
                //Common parameters
                sqlParameters.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                // The client address comes from CommonMethods.GetIPAddress at call time, not from
                // the enquiry object.
                sqlParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                sqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // ExecuteDBQuery runs the procedure without reading a result set, so all feedback
                // comes through the output parameters.
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateSudentEnquiry", sqlParameters);
                var Rcode = Convert.ToString(sqlParameters.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sqlParameters.GetOutputParamValue("@Rmessage"));
                // Read as text and converted with Convert.ToInt32 below; if the read-back value
                // converts to an empty string, that conversion throws and the response becomes
                // code "0" even though the procedure has already run.
                var StudentMasterId = Convert.ToString(sqlParameters.GetOutputParamValue("@StudentEnquiryMasterId"));
                List<BO.StudentEnquiry> objStudentEnquiryList = new List<BO.StudentEnquiry>();
                // The returned list holds one otherwise empty enquiry whose only set field is the
                // id.
                objStudentEnquiryList.Add(new BO.StudentEnquiry()
                {
                    StudentEnquiryMasterId = Convert.ToInt32(StudentMasterId),

                });

                objResponse = new ResponseStudentEnquiry
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objStudentEnquiryList
                };
            }
            catch (Exception ex)
            {
                // A parse error, a conversion error or a database error all end here with code "0"
                // and a null list.
                objResponse = new ResponseStudentEnquiry
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return objResponse;
            }

            return objResponse;
        }
        /// <summary>
        /// Runs SP_ConvertTORegistration for one StudentEnquiryMasterId, passing the transaction
        /// type, amount and remarks from objStudentRegistration, and returns the procedure's code
        /// and message. InsertedUserID and RegistrationID are always sent as 0 and RegistrationNo
        /// as an empty string, whatever the input object holds.
        /// </summary>
        public ResponseStudentRegistration ConvertToRegistration(BO.StudentRegistration objStudentRegistration, BO.Common objCommon)
        {
            // Built outside the try, so a missing HttpContext or "Setting" entry throws to the
            // caller here instead of producing a code "0" response.
            CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
            ResponseStudentRegistration objResponse = null;
            try
            {
                SpParameters sqlParameters = new SpParameters(RdbmsType.SqlServer);
               
                sqlParameters.Add("@TransactionType", DbType.String, objStudentRegistration.TransactionType, ParameterDirection.Input);
                // Amount is passed as DbType.String, so no numeric check is made before the call.
                sqlParameters.Add("@Amount", DbType.String, objStudentRegistration.Amount, ParameterDirection.Input);
                sqlParameters.Add("@Remarks", DbType.String, objStudentRegistration.Remarks, ParameterDirection.Input);

                sqlParameters.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentRegistration.StudentEnquiryMasterId, ParameterDirection.Input);
                // These fixed values are inputs, not outputs, so nothing about the registration is
                // read back; only @Rcode and @Rmessage are.
                sqlParameters.Add("@InsertedUserID", DbType.Int32, 0, ParameterDirection.Input);
                sqlParameters.Add("@RegistrationID", DbType.Int32, 0, ParameterDirection.Input);
                sqlParameters.Add("@RegistrationNo", DbType.String, "", ParameterDirection.Input);
                sqlParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDBQuery(CommandType.StoredProcedure, "SP_ConvertTORegistration", sqlParameters);

                var Rcode = Convert.ToString(sqlParameters.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sqlParameters.GetOutputParamValue("@Rmessage"));

                // responseObject is the objStudentRegistrationList property of the shared
                // instance, not a list built from this call.
                objResponse = new ResponseStudentRegistration
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objStudentRegistrationList
                };


            }
            catch (Exception ex)
            {
                // Only exceptions thrown after the executor has been built reach this catch.
                objResponse = new ResponseStudentRegistration
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return objResponse;
            }

            return objResponse;
        }

        #region Import Student Enquiry

        public ResponseStudentEnquiry ImportStudentEnquiry(BO.StudentEnquiry objStudent)
        {
            ResponseStudentEnquiry objResponse = null;
            try
            {
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                // Columns are added without a type, so each one is a string column. Their order
                // must match the positional Rows.Add below and the column order of the table type
                // expected for @lstExcel.
                DataTable dtExcel = new DataTable();
                dtExcel.Columns.Add("StudentName");
                dtExcel.Columns.Add("FatherName");
                dtExcel.Columns.Add("MotherName");
                dtExcel.Columns.Add("DOB");
                dtExcel.Columns.Add("StudentAadharNumber");
                dtExcel.Columns.Add("Gender");
                dtExcel.Columns.Add("ClassEnquiry");
                dtExcel.Columns.Add("MobileNo1");
                dtExcel.Columns.Add("MobileNo2");
                dtExcel.Columns.Add("LandlineNo");
                dtExcel.Columns.Add("EnquiryDate");
                dtExcel.Columns.Add("Category");
                dtExcel.Columns.Add("SubCategory");
                dtExcel.Columns.Add("IsEWS");
                dtExcel.Columns.Add("ReferBy");
                dtExcel.Columns.Add("FatherOccupation");
                dtExcel.Columns.Add("FatherQualification");
                dtExcel.Columns.Add("MotherOccupation");
                dtExcel.Columns.Add("MotherQualification");
                dtExcel.Columns.Add("FatherAadharNumber");
                dtExcel.Columns.Add("MotherAadharNumber");
                dtExcel.Columns.Add("FamilyIdNumber");
                dtExcel.Columns.Add("anniversaryDate");
                dtExcel.Columns.Add("ParentBankAccountNumber");
                dtExcel.Columns.Add("City");
                dtExcel.Columns.Add("Pincode");
                dtExcel.Columns.Add("AddressLine1");
                dtExcel.Columns.Add("AddressLine2");
                dtExcel.Columns.Add("PreviousClass");
                dtExcel.Columns.Add("Percentage");
                dtExcel.Columns.Add("PreviousSchoolName");
                dtExcel.Columns.Add("ShiftPrefrence");
                dtExcel.Columns.Add("ExtraTalent");
                dtExcel.Columns.Add("Problem");
                dtExcel.Columns.Add("Description");

                // A null lstExcel throws here and is returned as code "0"; an empty list sends a
                // table with no rows.
                foreach (var item in objStudent.lstExcel)
                {

                    // Values are placed by position, so adding, removing or reordering a column
                    // above needs the same change in this argument list.
                    dtExcel.Rows.Add(item.StudentName, item.FatherName, item.MotherName, item.DOB, item.StudentAadharNumber, item.Gender, item.ClassEnquiry, item.MobileNo1, item.MobileNo2, item.LandlineNo,
                        item.EnquiryDate, item.Category, item.SubCategory, item.IsEWS, item.ReferBy, item.FatherOccupation, item.FatherQualification, item.MotherOccupation, item.MotherQualification,
                        item.FatherAadharNumber, item.MotherAadharNumber, item.FamilyIdNumber, item.anniversaryDate, item.ParentBankAccountNumber, item.City, item.Pincode, item.AddressLine1, item.AddressLine2,
                        item.PreviousClass, item.Percentage, item.PreviousSchoolName, item.ShiftPrefrence, item.ExtraTalent, item.Problem, item.Description);
                }


                //Parameters of Student Master
                SpParameters sqlParameters = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured sends the whole DataTable as one table-valued
                // parameter, so all rows reach the server in a single call.
                sqlParameters.AddSQL("@lstExcel", SqlDbType.Structured, dtExcel, ParameterDirection.Input);
                // BranchId and InsertedUserID are sent as DbType.String here, unlike the Int32
                // parameters in the other methods, and the user id comes from objStudent rather
                // than from a BO.Common argument.
                sqlParameters.Add("@BranchId", DbType.String, objStudent.BranchId, ParameterDirection.Input);
                sqlParameters.Add("@InsertedUserID", DbType.String, objStudent.InsertedUserID, ParameterDirection.Input);
                //Common parameters
                sqlParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportStudentEnquiry", sqlParameters);
                var Rcode = Convert.ToString(sqlParameters.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sqlParameters.GetOutputParamValue("@Rmessage"));
                List<BO.StudentEnquiry> objStudentEnquiryList = new List<BO.StudentEnquiry>();
                // The single returned item's StudentEnquiryMasterId holds @Rcode converted to int,
                // not an id from a separate output. If Rcode reads back empty, Convert.ToInt32
                // throws and the response becomes code "0".
                objStudentEnquiryList.Add(new BO.StudentEnquiry()
                {
                    StudentEnquiryMasterId = Convert.ToInt32(Rcode),

                });

                objResponse = new ResponseStudentEnquiry
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objStudentEnquiryList
                };
            }
            catch (Exception ex)
            {
                // Any failure, whether from building the table, running the procedure or
                // converting the code, ends here with code "0" and a null list.
                objResponse = new ResponseStudentEnquiry
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return objResponse;
            }

            return objResponse;
        }
        /// <summary>
        /// Performs the same import as ImportStudentEnquiry, but calls sp_ImportStudentEnquiry_2
        /// with a table that has an extra leading IndexNo column numbering the items in list order.
        /// </summary>
        public ResponseStudentEnquiry ImportStudentEnquiry2(BO.StudentEnquiry objStudent)
        {
            ResponseStudentEnquiry objResponse = null;
            try
            {
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataTable dtExcel = new DataTable();
                // IndexNo is the first column, so the table has 36 columns and every value in
                // Rows.Add below sits one position later than in ImportStudentEnquiry.
                dtExcel.Columns.Add("IndexNo");
                dtExcel.Columns.Add("StudentName");
                dtExcel.Columns.Add("FatherName");
                dtExcel.Columns.Add("MotherName");
                dtExcel.Columns.Add("DOB");
                dtExcel.Columns.Add("StudentAadharNumber");
                dtExcel.Columns.Add("Gender");
                dtExcel.Columns.Add("ClassEnquiry");
                dtExcel.Columns.Add("MobileNo1");
                dtExcel.Columns.Add("MobileNo2");
                dtExcel.Columns.Add("LandlineNo");
                dtExcel.Columns.Add("EnquiryDate");
                dtExcel.Columns.Add("Category");
                dtExcel.Columns.Add("SubCategory");
                dtExcel.Columns.Add("IsEWS");
                dtExcel.Columns.Add("ReferBy");
                dtExcel.Columns.Add("FatherOccupation");
                dtExcel.Columns.Add("FatherQualification");
                dtExcel.Columns.Add("MotherOccupation");
                dtExcel.Columns.Add("MotherQualification");
                dtExcel.Columns.Add("FatherAadharNumber");
                dtExcel.Columns.Add("MotherAadharNumber");
                dtExcel.Columns.Add("FamilyIdNumber");
                dtExcel.Columns.Add("anniversaryDate");
                dtExcel.Columns.Add("ParentBankAccountNumber");
                dtExcel.Columns.Add("City");
                dtExcel.Columns.Add("Pincode");
                dtExcel.Columns.Add("AddressLine1");
                dtExcel.Columns.Add("AddressLine2");
                dtExcel.Columns.Add("PreviousClass");
                dtExcel.Columns.Add("Percentage");
                dtExcel.Columns.Add("PreviousSchoolName");
                dtExcel.Columns.Add("ShiftPrefrence");
                dtExcel.Columns.Add("ExtraTalent");
                dtExcel.Columns.Add("Problem");
                dtExcel.Columns.Add("Description");
                // Numbering starts at 1 and rises by one per item, so the third item of lstExcel
                // is sent with IndexNo 3; the number reflects list position only.
                int pixNo = 1;
                foreach (var item in objStudent.lstExcel)
                {

                    // pixNo comes first to match the IndexNo column; since that is a string
                    // column, it holds the number as text.
                    dtExcel.Rows.Add(pixNo, item.StudentName, item.FatherName, item.MotherName, item.DOB, item.StudentAadharNumber, item.Gender, item.ClassEnquiry, item.MobileNo1, item.MobileNo2, item.LandlineNo,
                        item.EnquiryDate, item.Category, item.SubCategory, item.IsEWS, item.ReferBy, item.FatherOccupation, item.FatherQualification, item.MotherOccupation, item.MotherQualification,
                        item.FatherAadharNumber, item.MotherAadharNumber, item.FamilyIdNumber, item.anniversaryDate, item.ParentBankAccountNumber, item.City, item.Pincode, item.AddressLine1, item.AddressLine2,
                        item.PreviousClass, item.Percentage, item.PreviousSchoolName, item.ShiftPrefrence, item.ExtraTalent, item.Problem, item.Description);
                    pixNo = pixNo + 1;
                }


                //Parameters of Student Master
                SpParameters sqlParameters = new SpParameters(RdbmsType.SqlServer);
                // Uses the same parameter set as ImportStudentEnquiry; only the table shape and
                // the procedure name differ.
                sqlParameters.AddSQL("@lstExcel", SqlDbType.Structured, dtExcel, ParameterDirection.Input);
                sqlParameters.Add("@BranchId", DbType.String, objStudent.BranchId, ParameterDirection.Input);
                sqlParameters.Add("@InsertedUserID", DbType.String, objStudent.InsertedUserID, ParameterDirection.Input);
                //Common parameters
                sqlParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportStudentEnquiry_2", sqlParameters);
                var Rcode = Convert.ToString(sqlParameters.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sqlParameters.GetOutputParamValue("@Rmessage"));
                List<BO.StudentEnquiry> objStudentEnquiryList = new List<BO.StudentEnquiry>();
                // As in ImportStudentEnquiry, the single returned item holds @Rcode converted to
                // int, with the same failure when it is empty.
                objStudentEnquiryList.Add(new BO.StudentEnquiry()
                {
                    StudentEnquiryMasterId = Convert.ToInt32(Rcode),

                });

                objResponse = new ResponseStudentEnquiry
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objStudentEnquiryList
                };
            }
            catch (Exception ex)
            {
                objResponse = new ResponseStudentEnquiry
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return objResponse;
            }

            return objResponse;
        }
        #endregion

        public ResponseStudentRegistration ConvertToRegistrationSOLROTIA(BO.StudentRegistration objStudentRegistration, BO.Common objCommon)
        {
            // Also built outside the try, so a failure while reading the connection string
            // propagates to the caller.
            CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
            ResponseStudentRegistration objResponse = null;
            try
            {
                SpParameters sqlParameters = new SpParameters(RdbmsType.SqlServer);

                sqlParameters.Add("@TransactionType", DbType.String, objStudentRegistration.TransactionType, ParameterDirection.Input);
                sqlParameters.Add("@Amount", DbType.String, objStudentRegistration.Amount, ParameterDirection.Input);
                sqlParameters.Add("@Remarks", DbType.String, objStudentRegistration.Remarks, ParameterDirection.Input);

                sqlParameters.Add("@StudentEnquiryMasterId", DbType.Int32, objStudentRegistration.StudentEnquiryMasterId, ParameterDirection.Input);
                sqlParameters.Add("@InsertedUserID", DbType.Int32, 0, ParameterDirection.Input);
                sqlParameters.Add("@RegistrationID", DbType.Int32, 0, ParameterDirection.Input);
                // FeeGroup is the only input this variant adds; every other parameter matches
                // ConvertToRegistration, including the fixed 0 and empty-string values.
                sqlParameters.Add("@FeeGroup", DbType.Int32, objStudentRegistration.FeeGroup, ParameterDirection.Input);
                sqlParameters.Add("@RegistrationNo", DbType.String, "", ParameterDirection.Input);
                sqlParameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                sqlParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                sqlParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                ce.ExecuteDBQuery(CommandType.StoredProcedure, "SP_ConvertTORegistrationSOLROTIA", sqlParameters);

                var Rcode = Convert.ToString(sqlParameters.GetOutputParamValue("@Rcode"));
                var Rmessage = Convert.ToString(sqlParameters.GetOutputParamValue("@Rmessage"));

                // As in ConvertToRegistration, responseObject is the shared instance's
                // objStudentRegistrationList property.
                objResponse = new ResponseStudentRegistration
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objStudentRegistrationList
                };


            }
            catch (Exception ex)
            {
                // Exceptions from building parameters, running the procedure or reading its
                // outputs end here with code "0" and a null list.
                objResponse = new ResponseStudentRegistration
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return objResponse;
            }

            return objResponse;
        }
    }
}
