/*
 * Saves three kinds of records through SQL Server stored procedures: a student's admission
 * details, the subjects assigned to students, and a batch of staff salary rows. Each public method
 * follows the same path. It reads the connection string from the application-level "Setting"
 * Hashtable, builds an SpParameters set, runs one stored procedure through CommandExecutor, and
 * copies the @Rcode and @Rmessage output values into a new ResponseStudent. The methods share no
 * state and can be called in any order. Any exception thrown along the way, including during
 * parameter building, is turned into a response with code "0" and the exception's message instead
 * of being rethrown.
 */
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {

        /// <summary>
        /// Sends every admission field of objStudent to SP_UPDATEAdmissiondetailofstudent in one
        /// call and returns the procedure's own result code and message. The two date fields are
        /// reformatted before sending. responseObject is always null, so callers only get a status
        /// back and no student data.
        /// </summary>
        public ResponseStudent UPDATEAdmissiondetailofstudent(BO.Student objStudent)
        {
            // Stays null only until one of the two paths below assigns it, so the method never
            // returns null.
            ResponseStudent response = null;

            try
            {
                Hashtable hshInputParam = new Hashtable();
                // The connection string comes from a Hashtable stored in Application["Setting"].
                // Outside an HTTP request HttpContext.Current is null, so this line throws.
                // Because it sits inside the try, that case ends up as a "0" response rather than
                // an unhandled error.
                CommandExecutor cmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet dsDropDownList = new DataSet();
                string[] strArrTableName = { "StudentMaster" };

                // Parameter names added here must match those declared by the stored procedure,
                // since it is called by name with this parameter set.
                SpParameters objParameter = new SpParameters(RdbmsType.SqlServer);
                // Identifier fields such as OnlineWebId, StudentId, SectionId, BranchId, ClassId,
                // GenderId and CommunityId go in as Int32. Their descriptive counterparts, such as
                // BranchName, ClassName, Gender and Community, are sent alongside as strings.
                objParameter.Add("@OnlineWebId", DbType.Int32, objStudent.OnlineWebId, ParameterDirection.Input);
                objParameter.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                objParameter.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objParameter.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objParameter.Add("@BranchName", DbType.String, objStudent.BranchName, ParameterDirection.Input);
                objParameter.Add("@AcademicYear", DbType.String, objStudent.AcademicYear, ParameterDirection.Input);
                objParameter.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objParameter.Add("@ClassName", DbType.String, objStudent.ClassName, ParameterDirection.Input);
                // From here on, every personal, family, medical and bank field is sent as
                // DbType.String exactly as the business object holds it. No trimming or validation
                // happens at this layer.
                objParameter.Add("@FirstName", DbType.String, objStudent.FirstName, ParameterDirection.Input);
                objParameter.Add("@GenderId", DbType.Int32, objStudent.GenderId, ParameterDirection.Input);
                objParameter.Add("@Gender", DbType.String, objStudent.Gender, ParameterDirection.Input);
                objParameter.Add("@AdmissionStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);
                objParameter.Add("@ClassPassed", DbType.String, objStudent.ClassPassed, ParameterDirection.Input);
                objParameter.Add("@LastSchool", DbType.String, objStudent.LastSchool, ParameterDirection.Input);
                objParameter.Add("@AlumniParents", DbType.String, objStudent.AlumniParents, ParameterDirection.Input);
                objParameter.Add("@Email", DbType.String, objStudent.Email, ParameterDirection.Input);
                objParameter.Add("@CommunityId", DbType.Int32, objStudent.CommunityId, ParameterDirection.Input);
                objParameter.Add("@Community", DbType.String, objStudent.Community, ParameterDirection.Input);
                objParameter.Add("@EIDNo", DbType.String, objStudent.EIDNo, ParameterDirection.Input);
                objParameter.Add("@Country", DbType.String, objStudent.Country, ParameterDirection.Input);
                objParameter.Add("@State", DbType.String, objStudent.State, ParameterDirection.Input);
                objParameter.Add("@District", DbType.String, objStudent.District, ParameterDirection.Input);
                objParameter.Add("@Tehsil", DbType.String, objStudent.Tehsil, ParameterDirection.Input);
                objParameter.Add("@CityVillage", DbType.String, objStudent.CityVillage, ParameterDirection.Input);
                objParameter.Add("@DomicileOfHaryana", DbType.String, objStudent.DomicileOfHaryana, ParameterDirection.Input);
                objParameter.Add("@FatherName", DbType.String, objStudent.FatherName, ParameterDirection.Input);
                objParameter.Add("@FatherQualification", DbType.String, objStudent.FatherQualification, ParameterDirection.Input);
                objParameter.Add("@FatherProfession", DbType.String, objStudent.FatherProfession, ParameterDirection.Input);
                objParameter.Add("@FatherPhone", DbType.String, objStudent.FatherPhone, ParameterDirection.Input);
                objParameter.Add("@FatherOfficeAddress", DbType.String, objStudent.FatherOfficeAddress, ParameterDirection.Input);
                objParameter.Add("@FatherIncome", DbType.String, objStudent.FatherIncome, ParameterDirection.Input);
                objParameter.Add("@FatherPAN", DbType.String, objStudent.FatherPAN, ParameterDirection.Input);
                objParameter.Add("@FatherAadhar", DbType.String, objStudent.FatherAadhar, ParameterDirection.Input);
                objParameter.Add("@FatherEmail", DbType.String, objStudent.FatherEmail, ParameterDirection.Input);
                objParameter.Add("@FatherIncomeTaxPayee", DbType.String, objStudent.FatherIncomeTaxPayee, ParameterDirection.Input);
                objParameter.Add("@UncleanOccupation", DbType.String, objStudent.UncleanOccupation, ParameterDirection.Input);
                objParameter.Add("@MotherName", DbType.String, objStudent.MotherName, ParameterDirection.Input);
                objParameter.Add("@MotherQualification", DbType.String, objStudent.MotherQualification, ParameterDirection.Input);
                objParameter.Add("@MotherProfession", DbType.String, objStudent.MotherProfession, ParameterDirection.Input);
                objParameter.Add("@MotherPhone", DbType.String, objStudent.MotherPhone, ParameterDirection.Input);
                objParameter.Add("@MotherOfficeAddress", DbType.String, objStudent.MotherOfficeAddress, ParameterDirection.Input);
                objParameter.Add("@MotherPAN", DbType.String, objStudent.MotherPAN, ParameterDirection.Input);
                objParameter.Add("@MotherAadhar", DbType.String, objStudent.MotherAadhar, ParameterDirection.Input);
                objParameter.Add("@MotherEmail", DbType.String, objStudent.MotherEmail, ParameterDirection.Input);
                objParameter.Add("@MotherIncome", DbType.String, objStudent.MotherIncome, ParameterDirection.Input);
                objParameter.Add("@MotherIncomeTaxPayee", DbType.String, objStudent.MotherIncomeTaxPayee, ParameterDirection.Input);
                objParameter.Add("@Category", DbType.String, objStudent.Category, ParameterDirection.Input);
                objParameter.Add("@ResidentialAddress", DbType.String, objStudent.ResidentialAddress, ParameterDirection.Input);
                objParameter.Add("@PermanentAddress", DbType.String, objStudent.PermanentAddress, ParameterDirection.Input);
                objParameter.Add("@AadharNumber", DbType.String, objStudent.AadharNumber, ParameterDirection.Input);
                objParameter.Add("@Anemia", DbType.String, objStudent.Anemia, ParameterDirection.Input);
                objParameter.Add("@Bronchitis", DbType.String, objStudent.Bronchitis, ParameterDirection.Input);
                objParameter.Add("@Asthma", DbType.String, objStudent.Asthma, ParameterDirection.Input);
                objParameter.Add("@FamilyIncome", DbType.String, objStudent.FamilyIncome, ParameterDirection.Input);
                objParameter.Add("@BPLFamily", DbType.String, objStudent.BPLFamily, ParameterDirection.Input);
                objParameter.Add("@BPLCertificateNo", DbType.String, objStudent.BPLCertificateNo, ParameterDirection.Input);
                objParameter.Add("@BPLIssuingAuthority", DbType.String, objStudent.BPLIssuingAuthority, ParameterDirection.Input);
                objParameter.Add("@SLC", DbType.String, objStudent.SLC, ParameterDirection.Input);
                objParameter.Add("@BirthCertificate", DbType.String, objStudent.BirthCertificate, ParameterDirection.Input);
                objParameter.Add("@StudentPhoto", DbType.String, objStudent.StudentPhoto, ParameterDirection.Input);
                objParameter.Add("@CommunityCertificate", DbType.String, objStudent.CommunityCertificate, ParameterDirection.Input);
                objParameter.Add("@ReportCard", DbType.String, objStudent.ReportCard, ParameterDirection.Input);
                objParameter.Add("@SiblingOneName", DbType.String, objStudent.SiblingOneName, ParameterDirection.Input);
                objParameter.Add("@SiblingOneClass", DbType.String, objStudent.SiblingOneClass, ParameterDirection.Input);
                objParameter.Add("@SiblingOneSRN", DbType.String, objStudent.SiblingOneSRN, ParameterDirection.Input);
                objParameter.Add("@SiblingOneRelation", DbType.String, objStudent.SiblingOneRelation, ParameterDirection.Input);
                objParameter.Add("@SiblingOneCityVillage", DbType.String, objStudent.SiblingOneCityVillage, ParameterDirection.Input);
                objParameter.Add("@SiblingTwoName", DbType.String, objStudent.SiblingTwoName, ParameterDirection.Input);
                objParameter.Add("@SiblingTwoClass", DbType.String, objStudent.SiblingTwoClass, ParameterDirection.Input);
                objParameter.Add("@SiblingTwoSRN", DbType.String, objStudent.SiblingTwoSRN, ParameterDirection.Input);
                objParameter.Add("@SiblingTwoRelation", DbType.String, objStudent.SiblingTwoRelation, ParameterDirection.Input);
                objParameter.Add("@SiblingTwoCityVillage", DbType.String, objStudent.SiblingTwoCityVillage, ParameterDirection.Input);
                objParameter.Add("@Religion", DbType.String, objStudent.Religion, ParameterDirection.Input);
                objParameter.Add("@PhysicallyHandicapped", DbType.String, objStudent.PhysicallyHandicapped, ParameterDirection.Input);
                objParameter.Add("@Blindness", DbType.String, objStudent.Blindness, ParameterDirection.Input);
                objParameter.Add("@LowVision", DbType.String, objStudent.LowVision, ParameterDirection.Input);
                objParameter.Add("@HearingDisability", DbType.String, objStudent.HearingDisability, ParameterDirection.Input);
                objParameter.Add("@SpeechDisability", DbType.String, objStudent.SpeechDisability, ParameterDirection.Input);
                objParameter.Add("@LocoMotor", DbType.String, objStudent.LocoMotor, ParameterDirection.Input);
                objParameter.Add("@MentallyChallenged", DbType.String, objStudent.MentallyChallenged, ParameterDirection.Input);
                objParameter.Add("@MentalRetardation", DbType.String, objStudent.MentalRetardation, ParameterDirection.Input);
                objParameter.Add("@LearningDisability", DbType.String, objStudent.LearningDisability, ParameterDirection.Input);
                objParameter.Add("@CerebralPalsy", DbType.String, objStudent.CerebralPalsy, ParameterDirection.Input);
                objParameter.Add("@Autism", DbType.String, objStudent.Autism, ParameterDirection.Input);
                objParameter.Add("@GeneticDisorder", DbType.String, objStudent.GeneticDisorder, ParameterDirection.Input);
                objParameter.Add("@BankName", DbType.String, objStudent.BankName, ParameterDirection.Input);
                objParameter.Add("@AccountNo", DbType.String, objStudent.AccountNo, ParameterDirection.Input);
                objParameter.Add("@BankAddress", DbType.String, objStudent.BankAddress, ParameterDirection.Input);
                objParameter.Add("@IFSC", DbType.String, objStudent.IFSC, ParameterDirection.Input);
                objParameter.Add("@BloodGroup", DbType.String, objStudent.BloodGroup, ParameterDirection.Input);
                objParameter.Add("@AllergicTo", DbType.String, objStudent.AllergicTo, ParameterDirection.Input);
                // Age is sent as a string like the other fields, even though it is numeric in
                // meaning; any conversion happens inside the procedure.
                objParameter.Add("@Age", DbType.String, objStudent.Age, ParameterDirection.Input);
                objParameter.Add("@Epilepsy", DbType.String, objStudent.Epilepsy, ParameterDirection.Input);
                objParameter.Add("@Tonsillitis", DbType.String, objStudent.Tonsillitis, ParameterDirection.Input);
                objParameter.Add("@Sinusitis", DbType.String, objStudent.Sinusitis, ParameterDirection.Input);
                objParameter.Add("@Urticaria", DbType.String, objStudent.Urticaria, ParameterDirection.Input);
                objParameter.Add("@DiagnosisOther", DbType.String, objStudent.DiagnosisOther, ParameterDirection.Input);
                objParameter.Add("@RespiratoryRate", DbType.String, objStudent.RespiratoryRate, ParameterDirection.Input);
                objParameter.Add("@Height", DbType.String, objStudent.Height, ParameterDirection.Input);
                objParameter.Add("@Weight", DbType.String, objStudent.Weight, ParameterDirection.Input);
                objParameter.Add("@ChestWithoutExpansion", DbType.String, objStudent.ChestWithoutExpansion, ParameterDirection.Input);
                objParameter.Add("@ChestWithExpansion", DbType.String, objStudent.ChestWithExpansion, ParameterDirection.Input);
                objParameter.Add("@Abdomen", DbType.String, objStudent.Abdomen, ParameterDirection.Input);
                objParameter.Add("@ENT", DbType.String, objStudent.ENT, ParameterDirection.Input);
                objParameter.Add("@EYE", DbType.String, objStudent.EYE, ParameterDirection.Input);
                objParameter.Add("@FitForJoin", DbType.String, objStudent.FitForJoin, ParameterDirection.Input);
                objParameter.Add("@NotFitPT", DbType.String, objStudent.NotFitPT, ParameterDirection.Input);
                objParameter.Add("@NotFitGames", DbType.String, objStudent.NotFitGames, ParameterDirection.Input);
                objParameter.Add("@NotFitAthletics", DbType.String, objStudent.NotFitAthletics, ParameterDirection.Input);
                objParameter.Add("@NotFitRunning", DbType.String, objStudent.NotFitRunning, ParameterDirection.Input);
                objParameter.Add("@NotFitOther", DbType.String, objStudent.NotFitOther, ParameterDirection.Input);
                objParameter.Add("@VacChickenPox", DbType.String, objStudent.VacChickenPox, ParameterDirection.Input);
                objParameter.Add("@VacHepatitisA", DbType.String, objStudent.VacHepatitisA, ParameterDirection.Input);
                objParameter.Add("@VacHepatitisB", DbType.String, objStudent.VacHepatitisB, ParameterDirection.Input);
                objParameter.Add("@VacTyphoid", DbType.String, objStudent.VacTyphoid, ParameterDirection.Input);
                objParameter.Add("@VacTetanus", DbType.String, objStudent.VacTetanus, ParameterDirection.Input);
                objParameter.Add("@Mumps", DbType.String, objStudent.Mumps, ParameterDirection.Input);
                objParameter.Add("@Measles", DbType.String, objStudent.Measles, ParameterDirection.Input);
                objParameter.Add("@ChickenPox", DbType.String, objStudent.ChickenPox, ParameterDirection.Input);
                objParameter.Add("@GermanMeasles", DbType.String, objStudent.GermanMeasles, ParameterDirection.Input);
                objParameter.Add("@FamilyHistoryOfAllergic", DbType.String, objStudent.FamilyHistoryOfAllergic, ParameterDirection.Input);

                // An empty or null DOB skips parsing and sends DBNull instead, so a missing birth
                // date never raises a FormatException.
                if (!string.IsNullOrEmpty(objStudent.DOB))
                {
                    // The input must match "dd-MM-yyyy" exactly. For example, "05-03-2012" parses
                    // to 5 March 2012 and is sent as "2012-03-05". Any other shape, such as
                    // "2012-03-05", throws a FormatException here. That exception happens before
                    // ExecuteDBQuery, so no update runs and the caller gets code "0" with the
                    // parse error message.
                    DateTime dobDate = DateTime.ParseExact(objStudent.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The yyyy-MM-dd form is an ISO-style string that SQL Server reads the same
                    // way regardless of its language or date settings. This is why it is sent as
                    // DbType.String rather than as a date value.
                    objParameter.Add("@DOB", DbType.String, dobDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // DBNull.Value, not null or an empty string, is what tells the procedure the
                    // birth date is absent.
                    objParameter.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // BPLIssuedDate follows the same rule as DOB. An empty or null value becomes
                // DBNull, and anything else must be exactly dd-MM-yyyy or the whole update is
                // abandoned through the catch block.
                if (!string.IsNullOrEmpty(objStudent.BPLIssuedDate))
                {
                    DateTime bplIssuedDate = DateTime.ParseExact(objStudent.BPLIssuedDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objParameter.Add("@BPLIssuedDate", DbType.String, bplIssuedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objParameter.Add("@BPLIssuedDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // @Rcode and @Rmessage are output parameters that the procedure fills in. The 0
                // and "" passed here are only initial values; the real result is read back after
                // execution.
                objParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // This is the single database round trip. SQL errors raised by the procedure
                // surface as exceptions and land in the catch block, so an error never reaches the
                // caller as a thrown exception.
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "SP_UPDATEAdmissiondetailofstudent", objParameter);

                // The output values are read back by name after execution. Convert.ToString turns
                // a null value into an empty string, so responseCode is never null on this path.
                string responseCode = Convert.ToString(objParameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParameter.GetOutputParamValue("@Rmessage"));

                // On success, the response carries whatever code and message the procedure chose;
                // this method does not interpret them.
                response = new ResponseStudent();
                response.responseCode = responseCode;
                response.responseMessage = responseMessage;
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                // Failures report code "0". A procedure that itself sets @Rcode to 0 yields the
                // same code, so callers need responseMessage to tell the two apart.
                response = new ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }


        /// <summary>
        /// Turns the student's assigned subject list into a table-valued parameter and sends it to
        /// sp_StudentSubjectAssignment in one call, together with the acting user's ID and the
        /// caller's IP address. The whole list is saved in a single call rather than one call per
        /// subject.
        /// </summary>
        public ResponseStudent AssignSubjectToStudent(BO.Student objStudent)
        {
            ResponseStudent response = null;

            try
            {
                Hashtable hshInputParam = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet dsDropDownList = new DataSet();
                string[] strArrTableName = { "Question" };

                // The DataTable's shape must line up with the table type expected by
                // @lstStudentSubjectList. Table-valued parameter columns are matched by position,
                // so reordering these Columns.Add calls would shift values into the wrong fields.
                DataTable dtAssigned = new DataTable();
                // Columns added by name only get the default string data type, so each value below
                // is stored in the table as text.
                dtAssigned.Columns.Add("IndexNo");
                dtAssigned.Columns.Add("StudentId");
                dtAssigned.Columns.Add("SubjectId");
                dtAssigned.Columns.Add("IsCompulsory");
                dtAssigned.Columns.Add("IsOptional");
                dtAssigned.Columns.Add("IsAdditional");

                // IndexNo is a 1-based running number, not a database key. With three subjects in
                // the list, the rows get 1, 2 and 3.
                int i = 1;
                // If StudentAssignedSubjectList is null, the foreach throws and the caller
                // receives code "0". If the list is empty, an empty table is sent and the
                // procedure decides what that means.
                foreach (StudentSubjectList item in objStudent.StudentAssignedSubjectList)
                {
                    // Values are listed in the same order as the columns above. StudentId comes
                    // from each item, so one call can carry rows for more than one student.
                    dtAssigned.Rows.Add(i, item.StudentId, item.SubjectId, item.IsCompulsory, item.IsOptional, item.IsAdditional);
                    i++;
                }
                SpParameters objParameter = new SpParameters(RdbmsType.SqlServer);
                // AddSQL with SqlDbType.Structured is used for the table-valued parameter, since
                // the generic DbType-based Add overload used for scalar values has no structured
                // type.
                objParameter.AddSQL("@lstStudentSubjectList", SqlDbType.Structured, dtAssigned, ParameterDirection.Input);
                objParameter.Add("@InsertedUserID", DbType.String, objStudent.InsertedUserID, ParameterDirection.Input);
                // The IP address comes from CommonMethods.GetIPAddress at call time rather than
                // from objStudent, so it reflects the current request.
                objParameter.Add("@IPAddress", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                objParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "sp_StudentSubjectAssignment", objParameter);
                string responseCode = Convert.ToString(objParameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParameter.GetOutputParamValue("@Rmessage"));

                // Unlike the other two methods, this success path does not assign responseObject,
                // so it keeps whatever ResponseStudent initialises it to.
                response = new ResponseStudent();
                response.responseCode = responseCode;
                response.responseMessage = responseMessage;
            }
            catch (Exception ex)
            {
                // Errors, including a null subject list or a missing HttpContext, are reported
                // with code "0" and the exception message.
                response = new ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }

        public List<StaffSalaryDetails> objStaffSalaryDetails { get; set; }

        /// <summary>
        /// Packs every StaffSalaryDetails item from objStudent.StaffSalaryDetail into a 34-column
        /// table and saves it through Fee.SalaryStaffDetails. The table is tagged with the branch,
        /// month, year and creating user. The procedure's result code and message are returned, and
        /// responseObject is always null.
        /// </summary>
        public ResponseStudent SalaryStaffDetails(BO.Student objStudent)
        {
            ResponseStudent response = null;

            try
            {
                Hashtable hshInputParam = new Hashtable();
                CommandExecutor cmdExec = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);

                DataSet dsDropDownList = new DataSet();
                string[] strArrTableName = { "Question" };

                // The table has 34 columns: 20 from SrNo to NetSalary, then 14 suffixed "_A".
                // Order matters here, because the Rows.Add call below and the procedure's table
                // type both depend on these positions.
                DataTable dtAssigned = new DataTable();
                dtAssigned.Columns.Add("SrNo");
                dtAssigned.Columns.Add("PFNo");
                dtAssigned.Columns.Add("UAN");
                dtAssigned.Columns.Add("PAN");
                dtAssigned.Columns.Add("NameOfEmpDesgination");
                dtAssigned.Columns.Add("EmpId");
                dtAssigned.Columns.Add("Rate");
                dtAssigned.Columns.Add("Period");
                dtAssigned.Columns.Add("BasicConsolePay");
                dtAssigned.Columns.Add("GradePay");
                dtAssigned.Columns.Add("DA");
                dtAssigned.Columns.Add("HRA");
                dtAssigned.Columns.Add("MedicalAll");
                dtAssigned.Columns.Add("GrossSalary");
                dtAssigned.Columns.Add("ProvidentFund");
                dtAssigned.Columns.Add("ESI");
                dtAssigned.Columns.Add("Adv");
                dtAssigned.Columns.Add("IncomeTax");
                dtAssigned.Columns.Add("TotalDeduction");
                dtAssigned.Columns.Add("NetSalary");

                // The "_A" group repeats the pay columns from Rate through NetSalary, so each
                // staff row carries two parallel sets of these figures.
                dtAssigned.Columns.Add("Rate_A");
                dtAssigned.Columns.Add("Period_A");
                dtAssigned.Columns.Add("BasicConsolePay_A");
                dtAssigned.Columns.Add("GradePay_A");
                dtAssigned.Columns.Add("DA_A");
                dtAssigned.Columns.Add("HRA_A");
                dtAssigned.Columns.Add("MedicalAll_A");
                dtAssigned.Columns.Add("GrossSalary_A");
                dtAssigned.Columns.Add("ProvidentFund_A");
                dtAssigned.Columns.Add("ESI_A");
                dtAssigned.Columns.Add("Adv_A");
                dtAssigned.Columns.Add("IncomeTax_A");
                dtAssigned.Columns.Add("TotalDeduction_A");
                dtAssigned.Columns.Add("NetSalary_A");
                // A null StaffSalaryDetail list throws and is reported as code "0". An empty list
                // sends an empty table.
                foreach (StaffSalaryDetails item in objStudent.StaffSalaryDetail)
                {
                    // SrNo is taken from each item as given, unlike IndexNo in
                    // AssignSubjectToStudent, which is generated. Totals such as GrossSalary,
                    // TotalDeduction and NetSalary are also passed through unchanged; nothing is
                    // recalculated here.
                    dtAssigned.Rows.Add(item.SrNo, item.PFNo, item.UAN, item.PAN, item.NameOfEmpDesgination, item.EmpId, item.Rate, item.Period, item.BasicConsolePay, item.GradePay, item.DA, item.HRA, item.MedicalAll, item.GrossSalary, item.ProvidentFund, item.ESI, item.Adv, item.IncomeTax, item.TotalDeduction, item.NetSalary, item.Rate_A, item.Period_A, item.BasicConsolePay_A, item.GradePay_A, item.DA_A, item.HRA_A, item.MedicalAll_A, item.GrossSalary_A, item.ProvidentFund_A, item.ESI_A, item.Adv_A, item.IncomeTax_A, item.TotalDeduction_A, item.NetSalary_A);
                }


                SpParameters objParameter = new SpParameters(RdbmsType.SqlServer);
                // The whole salary table travels as one structured parameter, so all rows are
                // saved in a single procedure call.
                objParameter.AddSQL("@SalaryDetails", SqlDbType.Structured, dtAssigned, ParameterDirection.Input);
                objParameter.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objParameter.Add("@MonthId", DbType.Int32, objStudent.MonthId, ParameterDirection.Input);
                // InsertedUserID is sent here as Int32 under the name @CreatedBy, whereas
                // AssignSubjectToStudent sends the same property as a string.
                objParameter.Add("@CreatedBy", DbType.Int32, objStudent.InsertedUserID, ParameterDirection.Input);
                // YearId is sent as a string, while BranchId and MonthId are sent as Int32.
                objParameter.Add("@YearId", DbType.String, objStudent.YearId, ParameterDirection.Input);
                objParameter.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objParameter.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure name is schema-qualified with "Fee", so it is resolved in that
                // schema rather than the default one.
                cmdExec.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.SalaryStaffDetails", objParameter);
                string responseCode = Convert.ToString(objParameter.GetOutputParamValue("@Rcode"));
                string responseMessage = Convert.ToString(objParameter.GetOutputParamValue("@Rmessage"));

                // As in the other methods, the code and message are copied through without
                // interpretation, and responseObject is explicitly cleared.
                response = new ResponseStudent();
                response.responseCode = responseCode;
                response.responseMessage = responseMessage;
                response.responseObject = null;
            }
            catch (Exception ex)
            {
                // Any exception reports code "0" and the exception message, including a failure to
                // read the connection setting or to add salary rows to the table.
                response = new ResponseStudent();
                response.responseCode = "0";
                response.responseMessage = ex.Message;
                response.responseObject = null;
                return response;
            }
            return response;
        }
    }



}
