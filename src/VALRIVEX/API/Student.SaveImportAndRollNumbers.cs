/*
 * Saves, bulk-imports, lists and assigns roll numbers for student records by turning request
 * objects into stored-procedure parameters on SQL Server and wrapping the results in
 * ResponseStudent. Every method reads the connection string from the Hashtable kept in web
 * application state under "Setting", so each one needs a live HttpContext. Each method builds an
 * SpParameters set and runs its procedure; AssignRollNo runs one call per list item. The @Rcode
 * and @Rmessage outputs are then copied into the response. Any exception is caught inside the
 * method and returned as responseCode "0" with the exception text and a null responseObject, so
 * callers always get a response object rather than an exception.
 */
using BusinessLayer.CommonClass;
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

        /// <summary>
        /// Inserts or updates one student through SP_AddUpdateStudent. It maps each field of
        /// objStudent to a procedure parameter and converts the three date strings from dd-MM-yyyy
        /// to yyyy-MM-dd. The response holds the procedure's code and message, plus a one-element
        /// list whose only populated field is the StudentId returned through the InputOutput
        /// parameter.
        /// </summary>
        public ResponseStudent SaveUpdateStudent(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent objResponseStudent = null;
            try
            {
                // HttpContext.Current is null outside a request. The resulting
                // NullReferenceException, or a missing "Setting" entry, falls into the catch block
                // and comes back as code "0".
                Hashtable objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string strConnection = (string)objSetting["ConnectionString"];

                // A new executor is built per call from the configured connection string, so
                // nothing is shared between calls or between the methods in this class.
                dal.CommandExecutor oDB = new dal.CommandExecutor(strConnection, true);
                DataSet objDS = new DataSet();
                string[] strTables = new string[] { "StudentMaster" };
                dal.SpParameters parameters = new dal.SpParameters(RdbmsType.SqlServer);
                // StudentId is both sent and read back. Whatever the procedure leaves in this
                // parameter is what the response reports as the student's id.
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
                // A null subject list is sent as an empty string, not as a database null. The
                // other string fields are passed exactly as they are on objStudent, nulls
                // included.
                parameters.Add("@SubjectList", DbType.String, (objStudent.SubjectList == null ? "" : objStudent.SubjectList), ParameterDirection.Input);
                parameters.Add("@SubjectIdList", DbType.String, (objStudent.SubjectIdList == null ? "" : objStudent.SubjectIdList), ParameterDirection.Input);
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
               
                // These four parameters are always sent as DBNull from this path. Only the bulk
                // import fills the matching columns, through its table-valued parameter.
                parameters.Add("@RegistrationType", DbType.String, DBNull.Value, ParameterDirection.Input);
                parameters.Add("@StudentType", DbType.String, DBNull.Value, ParameterDirection.Input);
                parameters.Add("@InsertedType", DbType.String, DBNull.Value, ParameterDirection.Input);
                parameters.Add("@StudentStatus", DbType.String, DBNull.Value, ParameterDirection.Input);


                // Each date is optional. An empty or null string sends DBNull, and anything else
                // must match dd-MM-yyyy exactly.
                if (!string.IsNullOrEmpty(objStudent.AdmissionDate))
                {
                    // ParseExact with the invariant culture accepts only the day-month-year layout
                    // with dashes. For example, "05-03-2012" parses to 5 March 2012 and is sent as
                    // "2012-03-05". A value such as "5/3/2012" throws FormatException, which the
                    // catch block turns into code "0" with the parse error as the message.
                    DateTime AdmissionDate = DateTime.ParseExact(objStudent.AdmissionDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@AdmissionDate", DbType.String, AdmissionDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@AdmissionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // Same rule as the admission date: empty means DBNull, otherwise strict dd-MM-yyyy
                // converted to the yyyy-MM-dd text form.
                if (!string.IsNullOrEmpty(objStudent.AnniversaryDate))
                {
                    DateTime AnniversaryDate = DateTime.ParseExact(objStudent.AnniversaryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@AnniversaryDate", DbType.String, AnniversaryDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@AnniversaryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // The date of birth follows the same conversion. GETClasswiseStudentList later
                // turns the stored value back into dd-MM-yyyy, so the two formats round-trip.
                if (!string.IsNullOrEmpty(objStudent.DOB))
                {
                    DateTime DOB = DateTime.ParseExact(objStudent.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@DOB", DbType.String, DOB.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                parameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                parameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                parameters.Add("@HaveStudy", DbType.Int32, objStudent.HaveStudy, ParameterDirection.Input);
                parameters.Add("@InsertedUserID", DbType.Int32, objStudent.InsertedUserID, ParameterDirection.Input);
                // The client address comes from CommonMethods at the moment of the call, not from
                // objStudent, so it reflects the current request.
                parameters.Add("@IPAddess", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

                parameters.Add("@AdmissionStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);
                // FeeGroupId goes to the procedure typed as a string, unlike the other id fields,
                // which are sent as Int32.
                parameters.Add("@FeeGroupId", DbType.String, objStudent.FeeGroupId, ParameterDirection.Input);

                parameters.Add("@FatherAadharNo", DbType.String, objStudent.FatherAadharNo, ParameterDirection.Input);
                parameters.Add("@MotherAadharNo", DbType.String, objStudent.MotherAadharNo, ParameterDirection.Input);
                parameters.Add("@FamilyIdNo", DbType.String, objStudent.FamilyIdNo, ParameterDirection.Input);
                parameters.Add("@ACID", DbType.Int32, objStudent.ACID , ParameterDirection.Input);
                parameters.Add("@HouseName", DbType.String, objStudent.HouseName, ParameterDirection.Input); 
                parameters.Add("@SubCategory", DbType.String, objStudent.SubCategory , ParameterDirection.Input);
                parameters.Add("@SRNNo", DbType.String, objStudent.SRNNo, ParameterDirection.Input);
                parameters.Add("@ImagePath", DbType.String, objStudent.ImagePath , ParameterDirection.Input);


                // Both outputs must be registered before execution so their values can be read
                // back afterwards. The 0 and empty string are only initial placeholders.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // A plain execute is used because no result set is read. Everything the caller
                // needs comes back through the output parameters.
                oDB.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateStudent", parameters);
                // The Int16 return code is turned into text; for example, an output of 1 becomes
                // "1". The catch block also uses "0", so a caller cannot tell a procedure that
                // returned 0 from an exception by the code alone.
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                // The id is taken from the InputOutput parameter after execution. For example, an
                // output of 42 becomes "42" and then 42 in the response list.
                string StudentId = Convert.ToString(parameters.GetOutputParamValue("@StudentId"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // The response list always has exactly one entry on success, and only its
                // StudentId is set.
                objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                {
                    StudentId = Convert.ToInt32(StudentId),
                });

                // The response carries the procedure's own code and message unchanged, so the
                // meaning of each code comes from SP_AddUpdateStudent.
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = responseCode;
                objResponseStudent.responseMessage = responseMessage;
                objResponseStudent.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                // Any failure in the try block lands here, including missing settings, date parse
                // errors and database errors. The caller gets code "0", the exception message and
                // no list.
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
            return objResponseStudent;
        }

        public ResponseStudent SaveUpdateStudentAmerican(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent objResponseStudent = null;
            try
            {
                Hashtable objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string strConnection = (string)objSetting["ConnectionString"];

                dal.CommandExecutor oDB = new dal.CommandExecutor(strConnection, true);
                DataSet objDS = new DataSet();
                string[] strTables = new string[] { "StudentMaster" };
                dal.SpParameters parameters = new dal.SpParameters(RdbmsType.SqlServer);
                parameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.InputOutput);
                parameters.Add("@StudentName", DbType.String, objStudent.StudentName, ParameterDirection.Input);
                parameters.Add("@EnrollmentNo", DbType.String, objStudent.EnrollmentNo, ParameterDirection.Input);
                parameters.Add("@FatherName", DbType.String, objStudent.FatherName, ParameterDirection.Input);
                 // These email fields are the parameters this method adds over SaveUpdateStudent.
                 // They are passed as they stand, nulls included.
                 parameters.Add("@FatherEmail", DbType.String, objStudent.FatherEmail, ParameterDirection.Input);
                parameters.Add("@MotherName", DbType.String, objStudent.MotherName, ParameterDirection.Input);
                parameters.Add("@MotherEmail", DbType.String, objStudent.MotherEmail, ParameterDirection.Input);
                parameters.Add("@GenderId", DbType.Int32, objStudent.GenderId, ParameterDirection.Input);
                parameters.Add("@CityId", DbType.Int32, objStudent.CityId, ParameterDirection.Input);
                parameters.Add("@AddressLine1", DbType.String, objStudent.AddressLine1, ParameterDirection.Input);
                parameters.Add("@AddressLine2", DbType.String, objStudent.AddressLine2, ParameterDirection.Input);
                parameters.Add("@Pincode", DbType.String, objStudent.Pincode, ParameterDirection.Input);
                // As in SaveUpdateStudent, only the two subject lists are coerced from null to an
                // empty string.
                parameters.Add("@SubjectList", DbType.String, (objStudent.SubjectList == null ? "" : objStudent.SubjectList), ParameterDirection.Input);
                parameters.Add("@SubjectIdList", DbType.String, (objStudent.SubjectIdList == null ? "" : objStudent.SubjectIdList), ParameterDirection.Input);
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

                // These four parameters are always DBNull here as well.
                parameters.Add("@RegistrationType", DbType.String, DBNull.Value, ParameterDirection.Input);
                parameters.Add("@StudentType", DbType.String, DBNull.Value, ParameterDirection.Input);
                parameters.Add("@InsertedType", DbType.String, DBNull.Value, ParameterDirection.Input);
                parameters.Add("@StudentStatus", DbType.String, DBNull.Value, ParameterDirection.Input);


                // The dates use the same strict dd-MM-yyyy parsing. A badly formatted value aborts
                // the save before the procedure is called and is reported through the catch block.
                if (!string.IsNullOrEmpty(objStudent.AdmissionDate))
                {
                    DateTime AdmissionDate = DateTime.ParseExact(objStudent.AdmissionDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@AdmissionDate", DbType.String, AdmissionDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@AdmissionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStudent.AnniversaryDate))
                {
                    DateTime AnniversaryDate = DateTime.ParseExact(objStudent.AnniversaryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@AnniversaryDate", DbType.String, AnniversaryDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@AnniversaryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                if (!string.IsNullOrEmpty(objStudent.DOB))
                {
                    DateTime DOB = DateTime.ParseExact(objStudent.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    parameters.Add("@DOB", DbType.String, DOB.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    parameters.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                parameters.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                parameters.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                parameters.Add("@HaveStudy", DbType.Int32, objStudent.HaveStudy, ParameterDirection.Input);
                parameters.Add("@InsertedUserID", DbType.Int32, objStudent.InsertedUserID, ParameterDirection.Input);
                parameters.Add("@IPAddess", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);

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


                // The outputs are registered before execution so they can be read back after
                // SP_AddUpdateStudentAmerican runs.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This is the only procedure name that differs from SaveUpdateStudent.
                oDB.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateStudentAmerican", parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                // The id comes from the InputOutput @StudentId parameter after execution, and is
                // converted to an int for the single response entry.
                string StudentId = Convert.ToString(parameters.GetOutputParamValue("@StudentId"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                {
                    StudentId = Convert.ToInt32(StudentId),
                });

                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = responseCode;
                objResponseStudent.responseMessage = responseMessage;
                objResponseStudent.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                // Failures come back in the same shape as in SaveUpdateStudent: code "0", the
                // exception text and a null list.
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
            return objResponseStudent;
        }
        /// <summary>
        /// Bulk-imports students by copying every entry of objStudent.lstExcel into a DataTable and
        /// sending it as one table-valued parameter to sp_ImportStudent. The branch, school and
        /// user values come from objStudent itself, not from the rows. The values are sent as text
        /// exactly as received, with no date parsing or id lookup in this method.
        /// </summary>
        public ResponseStudent ImportStudent(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            ResponseStudent objResponseStudent = null;
            try
            {
                Hashtable objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string strConnection = (string)objSetting["ConnectionString"];

                dal.CommandExecutor oDB = new dal.CommandExecutor(strConnection, true);
                DataSet objDS = new DataSet();
                string[] strTables = new string[] { "Question" };
                // The columns are added without a type, so each one is a string column and every
                // row value is stored as text.
                DataTable dtPlayedIn = new DataTable();
                // A table-valued parameter is matched by column position, so this column order
                // must stay in step with both the Rows.Add argument order below and the table type
                // the procedure expects. Inserting or reordering one column shifts every later
                // value.
                dtPlayedIn.Columns.Add("IndexNo");
                dtPlayedIn.Columns.Add("StudentName");
                dtPlayedIn.Columns.Add("EnrollmentNo");
                dtPlayedIn.Columns.Add("Gender");
                dtPlayedIn.Columns.Add("Class");
                dtPlayedIn.Columns.Add("City");
                dtPlayedIn.Columns.Add("MobileNo1");
                dtPlayedIn.Columns.Add("MobileNo2");
                dtPlayedIn.Columns.Add("LandlineNo");
                dtPlayedIn.Columns.Add("Pincode");
                dtPlayedIn.Columns.Add("AddressLine1");
                dtPlayedIn.Columns.Add("AddressLine2");
                dtPlayedIn.Columns.Add("FatherName");
                dtPlayedIn.Columns.Add("MotherName");
                dtPlayedIn.Columns.Add("DOB");
                dtPlayedIn.Columns.Add("RollNo");
                dtPlayedIn.Columns.Add("Section");
                dtPlayedIn.Columns.Add("FatherJob");
                dtPlayedIn.Columns.Add("FatherMaxQualification");
                dtPlayedIn.Columns.Add("MotherJob");
                dtPlayedIn.Columns.Add("MotherMaxQualification");
                dtPlayedIn.Columns.Add("Terminal");
                dtPlayedIn.Columns.Add("Transport");
                dtPlayedIn.Columns.Add("Category");
                dtPlayedIn.Columns.Add("AnniversaryDate");
                dtPlayedIn.Columns.Add("AdmissionDate");
                dtPlayedIn.Columns.Add("BankAccountNo");
                dtPlayedIn.Columns.Add("AadharNumber");
                dtPlayedIn.Columns.Add("RegistrationType");
                dtPlayedIn.Columns.Add("StudentType");
                dtPlayedIn.Columns.Add("InsertedType");
                dtPlayedIn.Columns.Add("StudentStatus");
                dtPlayedIn.Columns.Add("ParentsAccountNumber");
                dtPlayedIn.Columns.Add("AdmissionNumber");
                 dtPlayedIn.Columns.Add("AdmissionStatus");
                dtPlayedIn.Columns.Add("FeeGroupName");
                  dtPlayedIn.Columns.Add("FamilyIdNo");
                   dtPlayedIn.Columns.Add("ACID");
                   dtPlayedIn.Columns.Add("FatherAadharNo");
                   dtPlayedIn.Columns.Add("MotherAadharNo");
                   dtPlayedIn.Columns.Add("HouseName");
                // IndexNo is a 1-based running row number. The first spreadsheet entry gets 1 and
                // the third gets 3, which gives each imported row a position the database side can
                // refer to.
                int i = 1;
                // If lstExcel is null, the foreach throws and the method returns code "0". An
                // empty list still sends a table with zero rows to the procedure.
                foreach (var objExcel in objStudent.lstExcel)
                {
                    // The 41 values here line up one-to-one with the 41 columns declared above.
                    // Gender, Class, City and Section are sent as the names given in the input,
                    // not as numeric ids.
                    dtPlayedIn.Rows.Add(i, objExcel.StudentName, objExcel.EnrollmentNo, objExcel.Gender, objExcel.Class, objExcel.City, objExcel.MobileNo1, objExcel.MobileNo2, objExcel.LandlineNo, objExcel.Pincode,
                        objExcel.AddressLine1, objExcel.AddressLine2, objExcel.FatherName, objExcel.MotherName, objExcel.DOB, objExcel.RollNo , objExcel.Section, objExcel.FatherJob, objExcel.FatherMaxQualification, objExcel.MotherJob, objExcel.MotherMaxQualification, objExcel.Terminal, objExcel.Transport,
                        objExcel.Category, objExcel.AnniversaryDate, objExcel.AdmissionDate, objExcel.BankAccountNo, objExcel.AadharNumber, objExcel.RegistrationType, objExcel.StudentType, objExcel.InsertedType, objExcel.StudentStatus, objExcel.ParentsAccountNumber, objExcel.AdmissionNumber, objExcel.AdmissionStatus, objExcel.FeeGroupName, objExcel.FamilyIdNo , objExcel.ACID , objExcel.FatherAadharNo , objExcel.MotherAadharNo , objExcel.HouseName);
                    i++;
                }
                dal.SpParameters parameters = new dal.SpParameters(RdbmsType.SqlServer);
                // Structured marks the DataTable as a SQL Server table-valued parameter, which is
                // why AddSQL with SqlDbType is used instead of the DbType overload.
                parameters.AddSQL("@lstExcel", SqlDbType.Structured, dtPlayedIn, ParameterDirection.Input);
                // Here BranchId, SchoolId and InsertedUserID are sent as strings, while the
                // single-record save sends them as Int32.
                parameters.Add("@BranchId", DbType.String, objStudent.BranchId, ParameterDirection.Input);
                parameters.Add("@SchoolId", DbType.String, objStudent.SchoolId, ParameterDirection.Input);
                parameters.Add("@InsertedUserID", DbType.String, objStudent.InsertedUserID, ParameterDirection.Input);
                // In this method the parameter is named @IPAddress, unlike the @IPAddess used by
                // the other procedures in this class, so each name has to match its own procedure.
                parameters.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The whole import is one procedure call; there is no per-row call from this side.
                oDB.ExecuteDBQuery(CommandType.StoredProcedure, "sp_ImportStudent", parameters);
                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // The single entry's StudentId is set from the numeric return code, not from any
                // id. If @Rcode were not numeric, Convert.ToInt32 would throw and the method would
                // return code "0".
                objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                {
                    StudentId = Convert.ToInt32(responseCode),
                });
                // The response passes on the procedure's code and message unchanged.
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = responseCode;
                objResponseStudent.responseMessage = responseMessage;
                objResponseStudent.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null lstExcel or from the database, is
                // returned as code "0" with its message.
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
            return objResponseStudent;
        }
        /// <summary>
        /// Lists students for a class and section through SP_GETClasswiseStudentList. The Action,
        /// StudentId, ClassId and SectionId fields of objStudent are passed through. The resulting
        /// rows are mapped into Student objects with the date of birth formatted as dd-MM-yyyy.
        /// </summary>
        public ResponseStudent GETClasswiseStudentList(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            try
            {
                Hashtable objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string strConnection = (string)objSetting["ConnectionString"];

                dal.CommandExecutor oDB = new dal.CommandExecutor(strConnection, true);
                DataSet objDS = new DataSet();
                string[] strTables = new string[] { "StudentMaster" };
                dal.SpParameters parameters = new dal.SpParameters(RdbmsType.SqlServer);
                // Action is passed to the procedure as it stands; this method does not branch on
                // it itself.
                parameters.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                parameters.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                parameters.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                parameters.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                // The outputs are registered so the procedure's status can be returned alongside
                // the list.
                parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDataSet fills objDS, naming the first result set "StudentMaster" from
                // strTables, and sets the output parameters.
                oDB.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETClasswiseStudentList", objDS, strTables, parameters);

                string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));

                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // Rows are mapped only when exactly one table came back. With no table, or with
                // more than one, the response still carries the codes but the list is empty.
                if (objDS != null && objDS.Tables.Count == 1)
                {
                    foreach (DataRow oDR in objDS.Tables[0].Rows)
                    {
                        // Convert.ToString turns DBNull into an empty string. Convert.ToInt32 on a
                        // DBNull StudentMasterId or IsActive would throw and send the whole call
                        // to the catch block.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            StudentId = Convert.ToInt32(oDR["StudentMasterId"]),
                            StudentName = Convert.ToString(oDR["StudentName"]),
                            EnrollmentNo = Convert.ToString(oDR["EnrollmentNo"]),
                            Gender = Convert.ToString(oDR["Gender"]),
                            DOB = oDR["DOB"] == DBNull.Value ? "" : Convert.ToDateTime(oDR["DOB"]).ToString("dd-MM-yyyy"),
                            SubjectList = Convert.ToString(oDR["ClassSubjectList"]),
                            IsActive = Convert.ToInt32(oDR["IsActive"]),
                            Session = Convert.ToString(oDR["BatchNo"]),
                        });
                    }
                }
                // The list is returned directly from inside the try block, so no shared response
                // variable is needed here.
                return new ResponseStudent
                {
                    responseCode = responseCode,
                    responseMessage = responseMessage,
                    responseObject = objStudentList
                };
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Errors return code "0" with the exception text and a null list, the same shape
                // as the other methods.
                return new ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }
        }
        /// <summary>
        /// Assigns roll numbers one student at a time by calling SP_AssignRollNo once per entry of
        /// objStudent.AssignRollNoList. Every call is stamped with objCommon.InsertedUserID and the
        /// current client IP. The response is always code "1" unless an exception occurs, and
        /// per-item failures show up only as a count of commas in RollNoList.
        /// </summary>
        public ResponseStudent AssignRollNo(BusinessLayer.VALRIVEX.BO.Student objStudent, BusinessLayer.VALRIVEX.BO.Common objCommon)
        {
            ResponseStudent objResponseStudent = null;
            try
            {
                // This string accumulates one comma for each item whose procedure call returns
                // code "0"; it starts empty when nothing has failed.
                var responseCodes = "";
                Hashtable objSetting = (Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                string strConnection = (string)objSetting["ConnectionString"];

                // If AssignRollNoList is null, the loop throws and the method returns code "0". An
                // empty list makes no calls and returns success with an empty RollNoList.
                foreach (var item in objStudent.AssignRollNoList)
                {
                    // A fresh executor and parameter set are built for every item, so each roll
                    // number is its own procedure call. If one call throws midway, the earlier
                    // items have already been executed.
                    dal.CommandExecutor oDB = new dal.CommandExecutor(strConnection, true);
                    DataSet objDS = new DataSet();
                    string[] strTables = new string[] { "StudentMaster" };
                    dal.SpParameters parameters = new dal.SpParameters(RdbmsType.SqlServer);
                    parameters.Add("@StudentId", DbType.Int32, item.StudentId, ParameterDirection.Input);
                    // RollNo is sent as Int32 here, while SaveUpdateStudent sends it as a string.
                    parameters.Add("@RollNo", DbType.Int32, item.RollNo, ParameterDirection.Input);
                    parameters.Add("@ClassId", DbType.Int32, item.ClassId, ParameterDirection.Input);
                    // The user id comes from objCommon, not from the item, so every row in one
                    // call is attributed to the same user.
                    parameters.Add("@InsertedUserID", DbType.Int32, objCommon.InsertedUserID, ParameterDirection.Input);
                    parameters.Add("@IPAddess", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                    parameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    parameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    // Each item's outcome is read from its own @Rcode and @Rmessage; the message
                    // is not carried into the final response.
                    oDB.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AssignRollNo", parameters);
                    string responseCode = Convert.ToString(parameters.GetOutputParamValue("@Rcode"));
                    string responseMessage = Convert.ToString(parameters.GetOutputParamValue("@Rmessage"));
                    string StudentId = Convert.ToString(parameters.GetOutputParamValue("@StudentId"));
                    // Only an exact "0" counts as a failure. Any other code, including an empty
                    // string, is treated as success.
                    if (responseCode == "0")
                    {
                        // A comma is prepended for each failure, so the length of the string is
                        // the failure count. For example, three items with codes "1", "0" and "0"
                        // leave ",,", which means two failures.
                        responseCodes = "," + responseCodes;
                    }
                }
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // The single response entry carries the comma string as RollNoList; no student ids
                // are returned.
                objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                {
                    RollNoList = Convert.ToString(responseCodes),
                });

                objResponseStudent = new ResponseStudent();
                // The overall code is fixed at "1" once the loop finishes, whatever the per-item
                // codes were. Callers must inspect RollNoList to detect failed items.
                objResponseStudent.responseCode = "1";
                objResponseStudent.responseMessage = "Sucess";
                objResponseStudent.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                // An exception from any item, or from reading the settings, discards the
                // accumulated comma count and returns code "0" with the message.
                objResponseStudent = new ResponseStudent();
                objResponseStudent.responseCode = "0";
                objResponseStudent.responseMessage = ex.Message;
                objResponseStudent.responseObject = null;
                return objResponseStudent;
            }
            return objResponseStudent;
        }
    }
}
