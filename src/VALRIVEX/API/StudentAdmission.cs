/*
 * Wraps SQL Server stored procedures for student enquiry, admission and session promotion records
 * behind one shared instance of the class. Each method reads the connection string from the web
 * application's "Setting" table, builds an SpParameters set from the incoming business objects and
 * runs one procedure through CommandExecutor. It then reads the @Rcode and @Rmessage output
 * parameters and packs them, with any result rows, into a ResponseStudentAdmission. Two methods
 * send lists as table-valued parameters built from in-memory DataTables. The methods keep their
 * work in locals, so nothing carries over between calls. On any exception each method returns
 * responseCode "0", the exception message and a null responseObject instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using BusinessLayer.CommonClass;
using System.Data;
using dal;
using BusinessLayer.VALRIVEX.BO;

namespace BusinessLayer.VALRIVEX.API
{
    /// <summary>
    /// Every method builds its command, parameters and result list in locals, so the single
    /// instance handed out by _getInstance serves every call without carrying data from one request
    /// to the next.
    /// </summary>
    public class StudentAdmission : Common
    {
        /// <summary>
        /// Shared instance behind _getInstance; it stays null until that property is first read.
        /// </summary>
        private static StudentAdmission studentadmission;

        /// <summary>
        /// Creates the shared instance on first access and returns that same object on every later
        /// read.
        /// </summary>
        public static StudentAdmission _getInstance
        {
            get
            {
                if (studentadmission == null)
                {
                    studentadmission = new StudentAdmission();
                }
                return studentadmission;
            }
        }

        /// <summary>
        /// Not filled by the methods, which build and return their own list on each call.
        /// </summary>
        private List<BusinessLayer.VALRIVEX.BO.StudentAdmission> objStudentAdmissionList { get; set; }
        /// <summary>
        /// Runs SP_GETDelStudentADMISSIONList with the action, enquiry id, branch, school and page
        /// size, and maps each returned row into a StudentAdmission. Integer columns go through
        /// Convert.ToInt32, which throws on DBNull, so one null in such a column sends the whole
        /// call to the "0" error response. Text columns go through Convert.ToString, which turns
        /// DBNull into "".
        /// </summary>
        public ResponseStudentAdmission GetDeleteStudentAdmissionList(BusinessLayer.VALRIVEX.BO.StudentAdmission objStudentAdmission, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            try
            {
                Hashtable htParam = new Hashtable();
                // HttpContext.Current is null outside an ASP.NET request, so this lookup then
                // throws and the method answers with code "0". The cast also expects the
                // application "Setting" entry to be a Hashtable holding a "ConnectionString" key.
                CommandExecutor objCommandExecutor = new CommandExecutor(System.Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                // Name given to ExecuteDataSet for the result table; the rows are later read by
                // index 0 rather than by this name.
                string[] tables = { "StudentAdmission" };

                //// setting pre requisite parameters
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                spParameters.Add("@Action", System.Data.DbType.String, objCommon.Action, System.Data.ParameterDirection.Input);
                spParameters.Add("@StudentEnquiryMasterId", System.Data.DbType.Int32, objStudentAdmission.StudentEnquiryMasterId, System.Data.ParameterDirection.Input);
                spParameters.Add("@BranchId", System.Data.DbType.Int32, objStudentAdmission.BranchId, System.Data.ParameterDirection.Input);
                spParameters.Add("@SchoolId", System.Data.DbType.Int32, objStudentAdmission.SchoolId, System.Data.ParameterDirection.Input);
                spParameters.Add("@PageSize", System.Data.DbType.Int32, objCommon.PageSize, System.Data.ParameterDirection.Input);
                // @Rcode and @Rmessage are output parameters filled by the procedure; the 0 and ""
                // given here are only starting values, read back after execution.
                spParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                spParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objCommandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "SP_GETDelStudentADMISSIONList", ds, tables, spParameters);
                // Both outputs are turned into strings, so callers see responseCode as text: a
                // returned short 1 arrives as "1".
                String responseCode = System.Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = System.Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.StudentAdmission> objStudentAdmissionList = new List<BusinessLayer.VALRIVEX.BO.StudentAdmission>();
                // Rows are read only when the data set holds exactly one table; otherwise the list
                // stays empty, but the codes are still returned with it.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Several procedure columns map to differently named properties:
                        // CurrentClassName to CurrentClass, CategoryCode to CategoryId,
                        // ReferalById to ReferalId, MotherMaxQualCode to MotherMaxQualificationId.
                        // Renaming a column in the procedure means changing the string here.
                        // AdmissionDate is reformatted as dd-MM-yyyy, so 5 April 2023 becomes
                        // "05-04-2023", the same pattern SaveUpdateStudentAdmission parses back. A
                        // null AdmissionDate makes Convert.ToDateTime throw.
                        objStudentAdmissionList.Add(new BusinessLayer.VALRIVEX.BO.StudentAdmission()
                        {
                            StudentEnquiryMasterId = System.Convert.ToInt32(dr["StudentEnquiryMasterId"]),
                            EnquiryMasterCode = System.Convert.ToString(dr["EnquiryMasterCode"]),
                            StudentName = System.Convert.ToString(dr["StudentName"]),
                            Gender = System.Convert.ToString(dr["Gender"]),
                            CurrentClass = System.Convert.ToString(dr["CurrentClassName"]),
                            CurrentSchoolName = System.Convert.ToString(dr["CurrentSchoolName"]),
                            CurrentClassId = System.Convert.ToInt32(dr["CurrentClassId"]),
                            ClassEnquiryFor = System.Convert.ToString(dr["ClassEnquiryFor"]),
                            ClassIdEnquiryFor = System.Convert.ToInt32(dr["ClassIdEnquiryFor"]),
                            GenderId = System.Convert.ToInt32(dr["GenderId"]),
                            Country = System.Convert.ToString(dr["CountryName"]),
                            CountryId = System.Convert.ToInt32(dr["CountryMasterId"]),
                            State = System.Convert.ToString(dr["StateName"]),
                            StateId = System.Convert.ToInt32(dr["StateMasterId"]),
                            City = System.Convert.ToString(dr["CityName"]),
                            CityId = System.Convert.ToInt32(dr["CityId"]),
                            MobileNo1 = System.Convert.ToString(dr["MobileNo1"]),
                            MobileNo2 = System.Convert.ToString(dr["MobileNo2"]),
                            LandlineNo = System.Convert.ToString(dr["LandlineNo"]),
                            Pincode = System.Convert.ToString(dr["PinCode"]),
                            AddressLine1 = System.Convert.ToString(dr["AddressLine1"]),
                            AddressLine2 = System.Convert.ToString(dr["AddressLine2"]),
                            ShiftPreferenceId = System.Convert.ToInt32(dr["ShiftPreferenceId"]),
                            ShiftPreference = System.Convert.ToString(dr["ShiftPreference"]),
                            IsEWS = System.Convert.ToInt32(dr["IsEWS"]),
                            CategoryId = System.Convert.ToInt32(dr["CategoryCode"]),
                            Category = System.Convert.ToString(dr["CategoryName"]),
                            FatherName = System.Convert.ToString(dr["FatherName"]),
                            FatherMaxQualification = System.Convert.ToString(dr["FatherMaxQualName"]),
                            FatherMaxQualificationId = System.Convert.ToInt32(dr["FatherMaxQualCode"]),
                            FatherJob = System.Convert.ToString(dr["FatherJobName"]),
                            FatherJobId = System.Convert.ToInt32(dr["FatherJobId"]),
                            MotherName = System.Convert.ToString(dr["MotherName"]),
                            MotherJob = System.Convert.ToString(dr["MotherJobName"]),
                            MotherJobId = System.Convert.ToInt32(dr["MotherJobId"]),
                            MotherMaxQualification = System.Convert.ToString(dr["MotherMaxQualName"]),
                            MotherMaxQualificationId = System.Convert.ToInt32(dr["MotherMaxQualCode"]),
                            SpecialTalent = System.Convert.ToString(dr["TalentName"]),
                            SpecialTalentId = System.Convert.ToInt32(dr["TalentCode"]),
                            SpecialProblem = System.Convert.ToString(dr["ProblemName"]),
                            SpecialProblemId = System.Convert.ToInt32(dr["ProblemCode"]),
                            EnquiryDescription = System.Convert.ToString(dr["EnquiryDescription"]),
                            CurrentClassPercentage = System.Convert.ToString(dr["CurrentClassPercentage"]),
                            ReferalId = System.Convert.ToInt32(dr["ReferalById"]),
                            ReferalName = System.Convert.ToString(dr["ReferalByName"]),
                            BranchId = System.Convert.ToInt32(dr["BranchId"]),
                            BranchName = System.Convert.ToString(dr["BranchName"]),
                            IsAdmissionActive = Convert.ToInt32(dr["IsAdmissionActive"]),
                            AdmissionDate = Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            AdmissionNo = System.Convert.ToString(dr["AdmissionNo"]),
                        });
                    }
                }

                // The list is returned even when empty, so callers tell success from failure by
                // responseCode rather than by the object.
                return new ResponseStudentAdmission() { responseCode = responseCode, responseMessage = responseMessage, responseObject = objStudentAdmissionList };
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                // Error path: code "0" with the exception text and a null object, so callers must
                // check for null before reading responseObject.
                return new ResponseStudentAdmission() { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        public ResponseStudentAdmission SaveUpdateStudentAdmission(BusinessLayer.VALRIVEX.BO.StudentAdmission objStudentAdmission, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            ResponseStudentAdmission response = null;

            try
            {
                Hashtable htParam = new Hashtable();

                // Same application-level connection string lookup as the other methods; it throws
                // when there is no current HTTP context.
                CommandExecutor objCommandExecutor = new CommandExecutor(System.Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tables = { "StudentMaster" };

                //// setting pre requisite parameters
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                // InputOutput: the caller's id goes in, and whatever value the procedure writes
                // back is read afterwards as Nid.
                spParameters.Add("@StudentEnquiryMasterId", System.Data.DbType.Int32, objStudentAdmission.StudentEnquiryMasterId, System.Data.ParameterDirection.InputOutput);
                spParameters.Add("@BranchId", System.Data.DbType.Int32, objStudentAdmission.BranchId, System.Data.ParameterDirection.Input);
                spParameters.Add("@StudentName", System.Data.DbType.String, objStudentAdmission.StudentName, System.Data.ParameterDirection.Input);
                // Ids rather than display names are sent here. GenderId goes as @Gender and
                // ShiftPreferenceId as @ShiftPreference, so the procedure receives numeric keys
                // under these names.
                spParameters.Add("@Gender", System.Data.DbType.Int32, objStudentAdmission.GenderId, System.Data.ParameterDirection.Input);
                spParameters.Add("@CityId", System.Data.DbType.Int32, objStudentAdmission.CityId, System.Data.ParameterDirection.Input);
                spParameters.Add("@MobileNo1", System.Data.DbType.String, objStudentAdmission.MobileNo1, System.Data.ParameterDirection.Input);
                spParameters.Add("@MobileNo2", System.Data.DbType.String, objStudentAdmission.MobileNo2, System.Data.ParameterDirection.Input);
                spParameters.Add("@LandlineNo", System.Data.DbType.String, objStudentAdmission.LandlineNo, System.Data.ParameterDirection.Input);
                spParameters.Add("@AddressLine1", System.Data.DbType.String, objStudentAdmission.AddressLine1, System.Data.ParameterDirection.Input);
                spParameters.Add("@AddressLine2", System.Data.DbType.String, objStudentAdmission.AddressLine2, System.Data.ParameterDirection.Input);
                spParameters.Add("@CategoryId", System.Data.DbType.Int32, objStudentAdmission.CategoryId, System.Data.ParameterDirection.Input);
                spParameters.Add("@IsEWS", System.Data.DbType.Int32, objStudentAdmission.IsEWS, System.Data.ParameterDirection.Input);
                spParameters.Add("@FatherName", System.Data.DbType.String, objStudentAdmission.FatherName, System.Data.ParameterDirection.Input);
                spParameters.Add("@FatherJobId", System.Data.DbType.Int32, objStudentAdmission.FatherJobId, System.Data.ParameterDirection.Input);
                spParameters.Add("@FatherMaxQualificationId", System.Data.DbType.Int32, objStudentAdmission.FatherMaxQualificationId, System.Data.ParameterDirection.Input);
                spParameters.Add("@MotherName", System.Data.DbType.String, objStudentAdmission.MotherName, System.Data.ParameterDirection.Input);
                spParameters.Add("@MotherJobId", System.Data.DbType.Int32, objStudentAdmission.MotherJobId, System.Data.ParameterDirection.Input);
                spParameters.Add("@MotherMaxQualificationId", System.Data.DbType.Int32, objStudentAdmission.MotherMaxQualificationId, System.Data.ParameterDirection.Input);
                spParameters.Add("@CurrentClassId", System.Data.DbType.Int32, objStudentAdmission.CurrentClassId, System.Data.ParameterDirection.Input);
                spParameters.Add("@CurrentSchoolName", System.Data.DbType.String, objStudentAdmission.CurrentSchoolName, System.Data.ParameterDirection.Input);
                spParameters.Add("@CurrentClassPercentage", System.Data.DbType.String, objStudentAdmission.CurrentClassPercentage, System.Data.ParameterDirection.Input);
                spParameters.Add("@ClassIdEnquiryFor", System.Data.DbType.Int32, objStudentAdmission.ClassIdEnquiryFor, System.Data.ParameterDirection.Input);
                spParameters.Add("@ShiftPreference", System.Data.DbType.Int32, objStudentAdmission.ShiftPreferenceId, System.Data.ParameterDirection.Input);
                spParameters.Add("@Session", System.Data.DbType.String, objStudentAdmission.Session, System.Data.ParameterDirection.Input);
                spParameters.Add("@SpecialTalentId", System.Data.DbType.Int32, objStudentAdmission.SpecialTalentId, System.Data.ParameterDirection.Input);
                spParameters.Add("@SpecialProblemId", System.Data.DbType.Int32, objStudentAdmission.SpecialProblemId, System.Data.ParameterDirection.Input);
                spParameters.Add("@EnquiryDescription", System.Data.DbType.String, objStudentAdmission.EnquiryDescription, System.Data.ParameterDirection.Input);
                spParameters.Add("@ReferalId", System.Data.DbType.Int32, objStudentAdmission.ReferalId, System.Data.ParameterDirection.Input);
                // AdmissionDate must arrive as dd-MM-yyyy. "05-04-2023" is parsed with the
                // invariant culture and sent as "2023-04-05", a layout independent of server
                // locale. Any other layout, such as "2023-04-05", makes ParseExact throw
                // FormatException before the procedure runs, and the call answers "0".
                if (!string.IsNullOrEmpty(objStudentAdmission.AdmissionDate))
                {
                    DateTime Fromdtdate = DateTime.ParseExact(objStudentAdmission.AdmissionDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParameters.Add("@AdmissionDate", System.Data.DbType.String, Fromdtdate.ToString("yyyy-MM-dd"), System.Data.ParameterDirection.Input);
                }
                else
                {
                    // A null or empty date is sent as DBNull.Value, so the procedure gets SQL NULL
                    // rather than an empty string.
                    spParameters.Add("@AdmissionDate", System.Data.DbType.String, DBNull.Value, System.Data.ParameterDirection.Input);
                }


                spParameters.Add("@InsertedUserID", System.Data.DbType.Int32, objCommon.InsertedUserID, System.Data.ParameterDirection.Input);
                // The client address from CommonMethods.GetIPAddress is sent with the user id from
                // objCommon for each save.
                spParameters.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                spParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                spParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Runs without reading a result set; the output parameters are read only after
                // this call returns, which is when the procedure has filled them.
                objCommandExecutor.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "SP_AddUpdateSudentEnquiry", spParameters);
                String responseCode = System.Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = System.Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                // Holds the id written back into the InputOutput parameter, as text.
                String Nid = System.Convert.ToString(spParameters.GetOutputParamValue("@StudentEnquiryMasterId"));

                List<BusinessLayer.VALRIVEX.BO.StudentAdmission> objStudentAdmissionList = new List<BusinessLayer.VALRIVEX.BO.StudentAdmission>();
                // The returned list always holds exactly one item carrying only this id: "42"
                // becomes 42. Text that is not a whole number makes Convert.ToInt32 throw, and the
                // call answers "0".
                objStudentAdmissionList.Add(new BusinessLayer.VALRIVEX.BO.StudentAdmission() { StudentEnquiryMasterId = System.Convert.ToInt32(Nid) });
                response = new ResponseStudentAdmission();
                response.responseCode = responseCode;
                response.responseMessage = responseMessage;
                response.responseObject = objStudentAdmissionList;

                
            }
            catch (Exception ex)
            {
                // Error path, shared with the other methods: code "0", the exception message and
                // no object.
                response = new ResponseStudentAdmission();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }


            // Reached only after the try block has assigned a full response.
            return response;
        }

        /// <summary>
        /// Bulk-imports the rows of objStudent.lstRegExcel through sp_ImportStudentAdmission as one
        /// table-valued parameter, together with branch, user and client IP. Only the output codes
        /// come back.
        /// </summary>
        public ResponseStudentAdmission ImportStudentAdmission(BusinessLayer.VALRIVEX.BO.StudentAdmission objStudent)
        {
            ResponseStudentAdmission response = null;
            try
            {
                Hashtable htParam = new Hashtable();

                // Same connection string lookup as the other methods.
                CommandExecutor objCommandExecutor = new CommandExecutor(System.Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tables = { "student" };

                //// setting pre requisite parameters
                DataTable tblstudent = new DataTable();
               
                // Columns are added without a type, so each is a string column and the procedure
                // receives every field as text. A table-valued parameter binds columns by
                // position, so this order must match the table type the procedure expects.
                tblstudent.Columns.Add("StudentName");
                tblstudent.Columns.Add("Gender");
                tblstudent.Columns.Add("Class");
                tblstudent.Columns.Add("City");
                tblstudent.Columns.Add("MobileNo1");
                tblstudent.Columns.Add("MobileNo2");
                tblstudent.Columns.Add("LandlineNo");
                tblstudent.Columns.Add("RegistrationDate");
                tblstudent.Columns.Add("Category");
                tblstudent.Columns.Add("AddressLine1");
                tblstudent.Columns.Add("AddressLine2");
                tblstudent.Columns.Add("CurrentClass");
                tblstudent.Columns.Add("FatherName");
                tblstudent.Columns.Add("MotherName");
                tblstudent.Columns.Add("ReferBy");
                tblstudent.Columns.Add("Percentage");
                tblstudent.Columns.Add("CurrentSchoolName");
                tblstudent.Columns.Add("ShiftPrefrence");
                tblstudent.Columns.Add("IsEWS");
                tblstudent.Columns.Add("FatherOccupation");
                tblstudent.Columns.Add("FatherQualification");
                tblstudent.Columns.Add("MotherOccupation");
                tblstudent.Columns.Add("MotherQualification");
                tblstudent.Columns.Add("ExtraTalent");
                tblstudent.Columns.Add("Problem");
                tblstudent.Columns.Add("Descriptions"); 
                tblstudent.Columns.Add("TransactionType");
                tblstudent.Columns.Add("RegistrationAmount");
                tblstudent.Columns.Add("RegistrationRemarks");
                tblstudent.Columns.Add("EnrollmentNo");
                tblstudent.Columns.Add("DOB");

                // Rows.Add fills columns by position: 31 values for the 31 columns above, each
                // landing at the same index. Some values sit under other names, for example
                // ClassEnquiry under Class, PreviousClass under CurrentClass, PreviousSchoolName
                // under CurrentSchoolName and Amount under RegistrationAmount. An empty list sends
                // a table with no rows; a null list throws here and the call answers "0".
                foreach (var item in objStudent.lstRegExcel)
                {
                    tblstudent.Rows.Add(item.StudentName, item.Gender, item.ClassEnquiry, item.City, item.MobileNo1, item.MobileNo2, item.LandlineNo, item.RegistrationDate, item.Category, item.AddressLine1, item.AddressLine2, item.PreviousClass, item.FatherName, item.MotherName, item.ReferBy, item.Percentage, item.PreviousSchoolName, item.ShiftPrefrence, item.IsEWS, item.FatherOccupation, item.FatherQualification, item.MotherOccupation, item.MotherQualification, item.ExtraTalent, item.Problem, item.Description, item.TransactionType, item.Amount, item.Remarks, item.EnrollmentNo, item.DOB);
                }

               

                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured passes the whole DataTable as one table-valued
                // parameter instead of one call per row.
                spParameters.AddSQL("@lstExcel", SqlDbType.Structured, tblstudent, ParameterDirection.Input);
                spParameters.Add("@BranchId", System.Data.DbType.Int32, objStudent.BranchId, System.Data.ParameterDirection.Input);
                // Here the user id comes from objStudent rather than a Common object and is sent
                // typed as String.
                spParameters.Add("@InsertedUserID", System.Data.DbType.String, objStudent.InsertedUserID, System.Data.ParameterDirection.Input);
                spParameters.Add("@IPAddress", System.Data.DbType.String, CommonMethods.GetIPAddress(), System.Data.ParameterDirection.Input);
                spParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                spParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                objCommandExecutor.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "sp_ImportStudentAdmission", spParameters);

                // Outputs are read only after ExecuteDBQuery, once the procedure has filled them.
                String responseCode = System.Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = System.Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.StudentAdmission> objStudentAdmissionList = new List<BusinessLayer.VALRIVEX.BO.StudentAdmission>();
                // The single returned item carries the @Rcode value, converted to an int, in
                // StudentEnquiryMasterId: "1" becomes 1. No record id is read back from this
                // procedure.
                objStudentAdmissionList.Add(new BusinessLayer.VALRIVEX.BO.StudentAdmission() { StudentEnquiryMasterId = System.Convert.ToInt32(responseCode) });
                response = new ResponseStudentAdmission();
                response.responseCode = responseCode;
                response.responseMessage = responseMessage;
                response.responseObject = objStudentAdmissionList;
            }
            catch (Exception ex)
            {
                // Error path: code "0", the exception message and a null object.
                response = new ResponseStudentAdmission();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }


            // Reached only after the try block has assigned a full response.
            return response;
        }
        /// <summary>
        /// Moves a chosen set of students from one branch, class and section to another through
        /// dbo.StudentSessionPromote2023. Only the codes come back; responseObject is null on
        /// success too.
        /// </summary>
        public ResponseStudentAdmission PromoteStudentSession(BusinessLayer.VALRIVEX.BO.StudentAdmission objStudentAdmission, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            ResponseStudentAdmission response = null;

            try
            {
                Hashtable htParam = new Hashtable();

                // Same connection string lookup as the other methods.
                CommandExecutor objCommandExecutor = new CommandExecutor(System.Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tables = { "StudentMaster" };

                //// setting pre requisite parameters
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                // One-column table of the selected student ids, sent as @tvp with one row per
                // entry in StudentIdList. A null list throws here, before the procedure runs.
                DataTable tblstudent = new DataTable();

                tblstudent.Columns.Add("StudentId");

                foreach (var item in objStudentAdmission.StudentIdList)
                {
                    tblstudent.Rows.Add(item.StudentId );
                }

                // The source and target values all come from objStudentAdmission: BranchFrom,
                // ClassFrom and SectionFrom describe where the students are now, and BranchTo,
                // ClassTo and SectionTo describe where they go.
                spParameters.Add("@Action", System.Data.DbType.String, objStudentAdmission.Action, System.Data.ParameterDirection.Input);
                spParameters.Add("@BranchFrom", System.Data.DbType.Int32, objStudentAdmission.BranchFrom, System.Data.ParameterDirection.Input);
                spParameters.Add("@ClassFrom", System.Data.DbType.Int32, objStudentAdmission.ClassFrom, System.Data.ParameterDirection.Input);
                spParameters.Add("@SectionFrom", System.Data.DbType.Int32, objStudentAdmission.SectionFrom, System.Data.ParameterDirection.Input);
                spParameters.Add("@BranchTo", System.Data.DbType.Int32, objStudentAdmission.BranchTo, System.Data.ParameterDirection.Input);
                spParameters.Add("@ClassTo", System.Data.DbType.Int32, objStudentAdmission.ClassTo, System.Data.ParameterDirection.Input);
                spParameters.Add("@SectionTo", System.Data.DbType.String, objStudentAdmission.SectionTo, System.Data.ParameterDirection.Input);
                // The id table goes as a structured parameter, so all selected students reach the
                // procedure in one call.
                spParameters.AddSQL("@tvp", SqlDbType.Structured, tblstudent, ParameterDirection.Input);

                spParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                spParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Runs without a result set; success or failure is reported only through @Rcode
                // and @Rmessage.
                objCommandExecutor.ExecuteDBQuery(System.Data.CommandType.StoredProcedure, "dbo.StudentSessionPromote2023", spParameters);
                
                String responseCode = System.Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = System.Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));



                // No student data is returned, so callers judge the outcome from responseCode and
                // responseMessage alone.
                response = new ResponseStudentAdmission();
                response.responseCode = responseCode;
                response.responseMessage = responseMessage;
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                // Error path: code "0", the exception message and a null object.
                response = new ResponseStudentAdmission();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }


            // Reached only after the try block has assigned a full response.
            return response;
        }

        /// <summary>
        /// Public list that getStudentSessionPromote does not assign; that method fills a local of
        /// the same name and returns it inside the response instead.
        /// </summary>
        public List<BusinessLayer.VALRIVEX.BO.StudentDetailPromote> objStudentDetailPromoteList { get; set; }
        /// <summary>
        /// Lists the students of one branch, current class and section through the
        /// getStudentSessionPromote procedure, so a caller can choose whom to pass to
        /// PromoteStudentSession. The rows come back as StudentDetailPromote items wrapped in a
        /// single StudentAdmission.
        /// </summary>
        public ResponseStudentAdmission getStudentSessionPromote(BusinessLayer.VALRIVEX.BO.StudentAdmission objStudentAdmission, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            ResponseStudentAdmission response = null;

            try
            {
                Hashtable htParam = new Hashtable();

                // Same connection string lookup as the other methods.
                CommandExecutor objCommandExecutor = new CommandExecutor(System.Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]), true);
                DataSet ds = new DataSet();
                string[] tables = { "StudentMaster" };

                //// setting pre requisite parameters
                SpParameters spParameters = new SpParameters(RdbmsType.SqlServer);

                // The Action value is passed through unchanged to the procedure, alongside the
                // branch, class and section filters.
                spParameters.Add("@Action", System.Data.DbType.String, objStudentAdmission.Action, System.Data.ParameterDirection.Input);
                spParameters.Add("@BranchId", System.Data.DbType.Int32, objStudentAdmission.BranchId, System.Data.ParameterDirection.Input);
                spParameters.Add("@CurrentClassId", System.Data.DbType.Int32, objStudentAdmission.CurrentClassId, System.Data.ParameterDirection.Input);
                spParameters.Add("@SectionId", System.Data.DbType.Int32, objStudentAdmission.SectionId, System.Data.ParameterDirection.Input);

                spParameters.Add("@Rcode", System.Data.DbType.Int16, 0, System.Data.ParameterDirection.Output);
                spParameters.Add("@Rmessage", System.Data.DbType.String, "", System.Data.ParameterDirection.Output);
                // Fills ds with the procedure's result set under the name given in tables; the
                // rows are then read from table index 0.
                objCommandExecutor.ExecuteDataSet(System.Data.CommandType.StoredProcedure, "getStudentSessionPromote", ds, tables, spParameters);
                String responseCode = System.Convert.ToString(spParameters.GetOutputParamValue("@Rcode"));
                String responseMessage = System.Convert.ToString(spParameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.StudentDetailPromote> objStudentDetailPromoteList = new List<BusinessLayer.VALRIVEX.BO.StudentDetailPromote>();
                // The response is built only inside this branch. When the data set does not hold
                // exactly one table, response stays null and the method returns null rather than a
                // ResponseStudentAdmission with codes.
                if (ds != null && ds.Tables.Count == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {

                        // DOB is checked for DBNull: a row with no birth date gets "", and 1
                        // January 2015 gives "01-01-2015". AdmissionDate has no such check, so a
                        // null there throws and the call answers "0". The AdmissionNumber column
                        // maps to AdmissionNo, and the integer ids throw on DBNull like elsewhere.
                        objStudentDetailPromoteList.Add(new BusinessLayer.VALRIVEX.BO.StudentDetailPromote
                        {
                            StudentMasterId = System.Convert.ToInt32(dr["StudentMasterId"]),
                            StudentName = System.Convert.ToString(dr["StudentName"]),
                            EnrollmentNo = System.Convert.ToString(dr["EnrollmentNo"]),
                            Gender = System.Convert.ToString(dr["Gender"]),
                            GenderId = System.Convert.ToInt32(dr["GenderId"]),
                            CurrentClassName = System.Convert.ToString(dr["CurrentClassName"]),
                            CurrentClassId = System.Convert.ToInt32(dr["CurrentClassId"]),
                            SectionName = System.Convert.ToString(dr["SectionName"]),
                            SectionId = System.Convert.ToInt32(dr["SectionId"]),
                            CityName = System.Convert.ToString(dr["CityName"]),
                            CityId = System.Convert.ToInt32(dr["CityId"]),
                            MobileNo1 = System.Convert.ToString(dr["MobileNo1"]),
                            FatherName = Convert.ToString(dr["FatherName"]),
                            MotherName = Convert.ToString(dr["MotherName"]),
                            DOB = dr["DOB"] == DBNull.Value ? "" : Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
                            RollNo = Convert.ToString(dr["RollNo"]),
                            AdmissionDate = Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
                            AdmissionNo = System.Convert.ToString(dr["AdmissionNumber"]),
                            BranchId = System.Convert.ToInt32(dr["BranchId"]),
                            BranchName = System.Convert.ToString(dr["BranchName"]),
                        });
                    }

                    List<BusinessLayer.VALRIVEX.BO.StudentAdmission> lstObject = new List<BusinessLayer.VALRIVEX.BO.StudentAdmission>();


                    // responseObject holds exactly one StudentAdmission whose
                    // StudentDetailPromoteList carries all rows, so callers read the first
                    // element's list. With zero rows that list is empty, not null.
                    lstObject.Add(new BusinessLayer.VALRIVEX.BO.StudentAdmission() { StudentDetailPromoteList = objStudentDetailPromoteList });
                    response = new ResponseStudentAdmission();
                    response.responseCode = responseCode;
                    response.responseMessage = responseMessage;
                    response.responseObject = lstObject;
                }
            }
            catch (Exception ex)
            {
                // Error path: code "0", the exception message and a null object.
                response = new ResponseStudentAdmission();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }


            // Returns the wrapped list, or null when the result did not hold exactly one table.
            return response;
        }
    }
}
