/*
 * Fetches admission records for a class and branch, optionally limited by a date range, by calling
 * a stored procedure and mapping each returned row into a student business object. The single
 * method builds the procedure parameters from the incoming Student, turning dd-MM-yyyy dates into
 * yyyy-MM-dd strings or DBNull. It runs the procedure into a one-table DataSet and then reads the
 * procedure's output code and message. The mapped rows travel back inside a ResponseStudent
 * together with that code and message. Any exception along the way, from date parsing to a missing
 * or null column, is caught and reported as code "0" with the exception message and no list.
 */
using System;
using System.Collections.Generic;
using dal;
using BusinessLayer.VALRIVEX.BO;
using System.Diagnostics;
using System.Web;
using System.Data;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        /// <summary>
        /// Only ClassId, BranchId, FromDate and ToDate are read from objStudent; the other fields
        /// of the request object play no part in the query. A null objStudent throws at the first
        /// parameter and ends in the catch block.
        /// </summary>
        public ResponseStudent GetAdmissionDetailOfStudent(BusinessLayer.VALRIVEX.BO.Student objStudent)
        {
            try
            {
                // The connection string comes from the application-level Hashtable stored under
                // "Setting". Outside a web request HttpContext.Current is null, so this line
                // throws and the caller receives the code "0" failure response instead of data.
                CommandExecutor myConn = new CommandExecutor((string)((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet dsResutl = new DataSet();
                // One table name is given, so the first result set of the procedure lands in a
                // table named StudentMaster. The row check further down relies on exactly one
                // table being present.
                string[] strTableNames = { "StudentMaster" };

                SpParameters spParam = new SpParameters(RdbmsType.SqlServer);
                // ClassId and BranchId are always sent as Int32 values; there is no null path for
                // them, so a zero from the caller reaches the procedure as zero.
                spParam.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                spParam.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // ✅ Convert FromDate if provided
                if (!string.IsNullOrEmpty(objStudent.FromDate))
                {
                    // ParseExact accepts only the day-month-year form with two-digit day and
                    // month, for example "05-03-2024". An input such as "2024-03-05" or "5-3-2024"
                    // throws a FormatException, which the catch block turns into a failure
                    // response.
                    DateTime parsedFromDate = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The parsed date is sent as a string rather than a date type. Tracing the
                    // example, "05-03-2024" becomes "2024-03-05" before it reaches the procedure.
                    spParam.Add("@FromDate", DbType.String, parsedFromDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // An empty or null FromDate sends DBNull, so the procedure gets no lower bound
                    // instead of a default date.
                    spParam.Add("@FromDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }

                // ✅ Convert ToDate if provided
                if (!string.IsNullOrEmpty(objStudent.ToDate))
                {
                    // The same dd-MM-yyyy rule applies here; a malformed ToDate fails the whole
                    // call even when FromDate was valid.
                    DateTime parsedToDate = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    spParam.Add("@ToDate", DbType.String, parsedToDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // As with FromDate, a missing ToDate is passed as DBNull rather than being
                    // skipped, so the parameter list always holds both date entries.
                    spParam.Add("@ToDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }
                // @Rcode and @Message are output parameters, so their values are only readable
                // through spParam after the execute call below has run.
                spParam.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                spParam.Add("@Message", DbType.String, "", ParameterDirection.Output);

                // The procedure fills dsResutl in place; the returned rowsAffected count is not
                // consulted, and success is judged by the output code and the table count instead.
                int rowsAffected = myConn.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETAdmissiondetailofstudent", dsResutl, strTableNames, spParam);
                // Convert.ToString keeps the code as text, so the response carries whatever value
                // the procedure set, unchanged and without interpretation here.
                string strCode = Convert.ToString(spParam.GetOutputParamValue("@Rcode"));
                string strMessage = Convert.ToString(spParam.GetOutputParamValue("@Message"));
                // The list starts empty, so a successful call with no matching rows still returns
                // an empty list rather than null.
                List<BusinessLayer.VALRIVEX.BO.Student> objStudentList = new List<BusinessLayer.VALRIVEX.BO.Student>();
                // When the DataSet holds any number of tables other than one, no rows are mapped
                // and the empty list goes back with the procedure's code and message.
                if (dsResutl != null && dsResutl.Tables.Count == 1)
                {
                    // Each row must contain every column named below. A missing column throws an
                    // ArgumentException, and one bad row fails the whole batch with code "0"
                    // instead of skipping that row.
                    foreach (DataRow dr in dsResutl.Tables[0].Rows)
                    {
                        // Text fields use Convert.ToString, which turns a DBNull column into an
                        // empty string. Integer fields use Convert.ToInt32, which throws on
                        // DBNull. Only DOB, BPLIssuedDate and SectionId test for DBNull first: the
                        // two dates become null and SectionId becomes 0. The dates are rewritten
                        // into the same dd-MM-yyyy form the caller sends, so a stored date of
                        // 2010-07-09 comes back as "09-07-2010". Password is set to null and is
                        // never read from the row, and Section is taken from the SectionName
                        // column.
                        objStudentList.Add(new BusinessLayer.VALRIVEX.BO.Student
                        {
                            OnlineWebId = Convert.ToInt32(dr["OnlineWebId"]),
                            StudentId = Convert.ToInt32(dr["StudentId"]),
                            BranchId = Convert.ToInt32(dr["BranchId"]),
                            BranchName = Convert.ToString(dr["BranchName"]),
                            AcademicYear= Convert.ToString(dr["AcademicYear"]),
                            ClassId = Convert.ToInt32(dr["ClassId"]),                            
                            FirstName= Convert.ToString(dr["FirstName"]),                            
                            GenderId = Convert.ToInt32(dr["GenderId"]),
                            ClassName = Convert.ToString(dr["ClassName"]),
                            AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                            Gender = Convert.ToString(dr["Gender"]),
                            DOB = dr["DOB"] == DBNull.Value || dr["DOB"] == null? (string)null : Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
                            AadharNumber = Convert.ToString(dr["AadharNumber"]),
                            ClassPassed = Convert.ToString(dr["ClassPassed"]),
                            LoginType = Convert.ToString(dr["LoginType"]),
                            LastSchool = Convert.ToString(dr["LastSchool"]),
                            AlumniParents = Convert.ToString(dr["AlumniParents"]),                            
                            Email = Convert.ToString(dr["Email"]),                            
                            CommunityId = Convert.ToInt32(dr["CommunityId"]),
                            Community = Convert.ToString(dr["Community"]),
                            EIDNo = Convert.ToString(dr["EIDNo"]),                            
                            Country = Convert.ToString(dr["Country"]),
                            District = Convert.ToString(dr["District"]),
                            State= Convert.ToString(dr["State"]),
                            Tehsil = Convert.ToString(dr["Tehsil"]),
                            CityVillage = Convert.ToString(dr["CityVillage"]),
                            DomicileOfHaryana = Convert.ToString(dr["DomicileOfHaryana"]),                            
                            FatherName = Convert.ToString(dr["FatherName"]),
                            FatherQualification = Convert.ToString(dr["FatherQualification"]),
                            FatherProfession = Convert.ToString(dr["FatherProfession"]),
                            FatherPhone = Convert.ToString(dr["FatherPhone"]),
                            FatherOfficeAddress = Convert.ToString(dr["FatherOfficeAddress"]),
                            FatherIncome = Convert.ToString(dr["FatherIncome"]),
                            FatherPAN = Convert.ToString(dr["FatherPAN"]),
                            FatherAadhar = Convert.ToString(dr["FatherAadhar"]),
                            FatherEmail = Convert.ToString(dr["FatherEmail"]),
                            FatherIncomeTaxPayee = Convert.ToString(dr["FatherIncomeTaxPayee"]),                            
                            UncleanOccupation = Convert.ToString(dr["UncleanOccupation"]),                            
                            MotherName = Convert.ToString(dr["MotherName"]),
                            MotherQualification = Convert.ToString(dr["MotherQualification"]),
                            MotherProfession = Convert.ToString(dr["MotherProfession"]),
                            MotherPhone = Convert.ToString(dr["MotherPhone"]),
                            MotherOfficeAddress = Convert.ToString(dr["MotherOfficeAddress"]),
                            MotherPAN = Convert.ToString(dr["MotherPAN"]),
                            MotherAadhar = Convert.ToString(dr["MotherAadhar"]),
                            MotherEmail = Convert.ToString(dr["MotherEmail"]),
                            MotherIncome = Convert.ToString(dr["MotherIncome"]),
                            MotherIncomeTaxPayee = Convert.ToString(dr["MotherIncomeTaxPayee"]),                            
                            Category = Convert.ToString(dr["Category"]),
                            ResidentialAddress = Convert.ToString(dr["ResidentialAddress"]),
                            PermanentAddress = Convert.ToString(dr["PermanentAddress"]),
                            FamilyIncome = Convert.ToString(dr["FamilyIncome"]),
                            BPLFamily = Convert.ToString(dr["BPLFamily"]),
                            BPLCertificateNo = Convert.ToString(dr["BPLCertificateNo"]),
                            BPLIssuingAuthority = Convert.ToString(dr["BPLIssuingAuthority"]),
                            BPLIssuedDate = dr["BPLIssuedDate"] == DBNull.Value || dr["BPLIssuedDate"] == null? (string)null : Convert.ToDateTime(dr["BPLIssuedDate"]).ToString("dd-MM-yyyy"),                            
                            SLC = Convert.ToString(dr["SLC"]),
                            BirthCertificate = Convert.ToString(dr["BirthCertificate"]),
                            StudentPhoto = Convert.ToString(dr["StudentPhoto"]),
                            CommunityCertificate = Convert.ToString(dr["CommunityCertificate"]),
                            ReportCard = Convert.ToString(dr["ReportCard"]),
                            SiblingOneName = Convert.ToString(dr["SiblingOneName"]),
                            SiblingOneClass = Convert.ToString(dr["SiblingOneClass"]),
                            SiblingOneSRN = Convert.ToString(dr["SiblingOneSRN"]),
                            SiblingOneRelation = Convert.ToString(dr["SiblingOneRelation"]),
                            SiblingOneCityVillage = Convert.ToString(dr["SiblingOneCityVillage"]),
                            SiblingTwoName = Convert.ToString(dr["SiblingTwoName"]),
                            SiblingTwoClass = Convert.ToString(dr["SiblingTwoClass"]),
                            SiblingTwoSRN = Convert.ToString(dr["SiblingTwoSRN"]),
                            SiblingTwoRelation = Convert.ToString(dr["SiblingTwoRelation"]),
                            SiblingTwoCityVillage = Convert.ToString(dr["SiblingTwoCityVillage"]),                            
                            Religion = Convert.ToString(dr["Religion"]),
                            PhysicallyHandicapped = Convert.ToString(dr["PhysicallyHandicapped"]),
                            Blindness = Convert.ToString(dr["Blindness"]),
                            LowVision = Convert.ToString(dr["LowVision"]),
                            HearingDisability = Convert.ToString(dr["HearingDisability"]),
                            SpeechDisability = Convert.ToString(dr["SpeechDisability"]),
                            LocoMotor = Convert.ToString(dr["LocoMotor"]),
                            MentallyChallenged = Convert.ToString(dr["MentallyChallenged"]),
                            MentalRetardation = Convert.ToString(dr["MentalRetardation"]),
                            LearningDisability = Convert.ToString(dr["LearningDisability"]),
                            CerebralPalsy = Convert.ToString(dr["CerebralPalsy"]),
                            Autism = Convert.ToString(dr["Autism"]),
                            GeneticDisorder = Convert.ToString(dr["GeneticDisorder"]),
                            BankName = Convert.ToString(dr["BankName"]),
                            AccountNo = Convert.ToString(dr["AccountNo"]),
                            BankAddress = Convert.ToString(dr["BankAddress"]),
                            IFSC = Convert.ToString(dr["IFSC"]),
                            BloodGroup = Convert.ToString(dr["BloodGroup"]),
                            AllergicTo = Convert.ToString(dr["AllergicTo"]),
                            Age = Convert.ToString(dr["Age"]),
                            Asthma = Convert.ToString(dr["Asthma"]),
                            Bronchitis = Convert.ToString(dr["Bronchitis"]),
                            Anemia = Convert.ToString(dr["Anemia"]),
                            Epilepsy = Convert.ToString(dr["Epilepsy"]),
                            Tonsillitis = Convert.ToString(dr["Tonsillitis"]),
                            Sinusitis = Convert.ToString(dr["Sinusitis"]),
                            Urticaria = Convert.ToString(dr["Urticaria"]),
                            DiagnosisOther = Convert.ToString(dr["DiagnosisOther"]),
                            Height = Convert.ToString(dr["Height"]),
                            Weight = Convert.ToString(dr["Weight"]),
                            RespiratoryRate = Convert.ToString(dr["RespiratoryRate"]),
                            ChestWithoutExpansion = Convert.ToString(dr["ChestWithoutExpansion"]),
                            ChestWithExpansion = Convert.ToString(dr["ChestWithExpansion"]),
                            Abdomen = Convert.ToString(dr["Abdomen"]),
                            ENT = Convert.ToString(dr["ENT"]),
                            EYE = Convert.ToString(dr["EYE"]),
                            FitForJoin = Convert.ToString(dr["FitForJoin"]),
                            NotFitPT = Convert.ToString(dr["NotFitPT"]),
                            NotFitGames = Convert.ToString(dr["NotFitGames"]),
                            NotFitAthletics = Convert.ToString(dr["NotFitAthletics"]),
                            NotFitRunning = Convert.ToString(dr["NotFitRunning"]),
                            NotFitOther = Convert.ToString(dr["NotFitOther"]),
                            VacChickenPox = Convert.ToString(dr["VacChickenPox"]),
                            VacHepatitisA = Convert.ToString(dr["VacHepatitisA"]),
                            VacHepatitisB = Convert.ToString(dr["VacHepatitisB"]),
                            VacTyphoid = Convert.ToString(dr["VacTyphoid"]),
                            VacTetanus = Convert.ToString(dr["VacTetanus"]),
                            Mumps = Convert.ToString(dr["Mumps"]),
                            Measles = Convert.ToString(dr["Measles"]),
                            ChickenPox = Convert.ToString(dr["ChickenPox"]),
                            GermanMeasles = Convert.ToString(dr["GermanMeasles"]),
                            FamilyHistoryOfAllergic = Convert.ToString(dr["FamilyHistoryOfAllergic"]),
                            UserName = Convert.ToString(dr["UserName"]),
                            Password = null,
                            PrincipalVerification = Convert.ToInt32(dr["PrincipalVerification"]),
                            ClerkVerification = Convert.ToInt32(dr["ClerkVerification"]),
                            ReferToSecretary = Convert.ToInt32(dr["ReferToSecretary"]),
                            WebsiteRegistrationDate = Convert.ToString(dr["WebsiteRegistrationDate"]),
                            SectionId= dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0: Convert.ToInt32(dr["SectionId"]),
                            Section = Convert.ToString(dr["SectionName"]),
                        });
                    }
                }
                // The response code is the procedure's own output value, not a flag for whether
                // rows were found, so callers must read responseCode and the list count
                // separately.
                return new ResponseStudent { responseCode = strCode, responseMessage = strMessage, responseObject = objStudentList };
            }
            catch (Exception ex)
            {
                StackTrace stackTrace = new StackTrace(); // get call stack                
                // On failure responseObject is null rather than an empty list. This lets a caller
                // tell an exception apart from a successful query that matched nothing, and the
                // message is the raw exception text.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }       
    }
}
