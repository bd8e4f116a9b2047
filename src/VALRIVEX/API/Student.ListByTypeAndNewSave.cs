/*
 * Reads and writes student records through SQL Server stored procedures, using the connection
 * string kept under "ConnectionString" in the application-level "Setting" hashtable. The list
 * method sends filter values, fills a DataSet and turns each row of the single expected result
 * table into a Student, with dates formatted as dd-MM-yyyy. The save method sends a full Student,
 * converts its dd-MM-yyyy date strings to yyyy-MM-dd, and reads back the student id through an
 * input-output parameter. Both methods wrap the procedure's @Rcode and @Rmessage outputs and a
 * Student list in a ResponseStudent. Any exception becomes a response with code "0" and the
 * exception message. DOB, AdmissionDate and AnniversaryDate leave the list method as dd-MM-yyyy,
 * which is the format the save method parses, so a listed record can be passed back to the save
 * method unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using BusinessLayer.CommonClass;
using BusinessLayer.VALRIVEX.BO;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using dal;
namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        public ResponseStudent GETStudentListWithFilterWithStudenttype(VALRIVEX.BO.Student objStudent)
        {
            try
            {
                System.Collections.Hashtable htCacheObj = new System.Collections.Hashtable();


                // HttpContext.Current is null outside an HTTP request, so calling this from a
                // background thread throws here and ends in the catch with code "0".
                CommandExecutor cmdExe = new CommandExecutor(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet dsResult = new DataSet();
                // Table name list handed to ExecuteDataSet together with the DataSet it fills.
                string[] strFlexyTables = { "StudentMaster"
                                          };
                SpParameters cmdParams = new SpParameters(RdbmsType.SqlServer);
                cmdParams.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                cmdParams.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                cmdParams.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                cmdParams.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                cmdParams.Add("@CategoryId", DbType.Int32, objStudent.CategoryId, ParameterDirection.Input);
                // The filter object's IsActive value is what is sent as the status filter.
                cmdParams.Add("@StudentStatus", DbType.Int32, objStudent.IsActive, ParameterDirection.Input);
                // The procedure sets these two output parameters, and their values are read once
                // the procedure has run.
                cmdParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the filter procedure and fills dsResult. The output parameters are only
                // read after this call returns.
                cmdExe.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilterWithStudenttype", dsResult, strFlexyTables, cmdParams);

                // Convert.ToString gives an empty string for a null or DBNull output, so resCode
                // and resMessage are never null.
                string resCode = Convert.ToString(cmdParams.GetOutputParamValue("@Rcode"));
                string resMessage = Convert.ToString(cmdParams.GetOutputParamValue("@Rmessage"));
                // Starts empty, so a successful call that matches no students returns an empty
                // list rather than null.
                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                // Format the output data

                if (dsResult != null)
                {
                    // Rows are mapped only when exactly one table comes back. With zero tables or
                    // more than one, the list stays empty, but the code and message still go out.
                    if (dsResult.Tables.Count == 1)
                    {
                        // Rows are added in the order the procedure returns them, and no sorting
                        // or de-duplication is done here.
                        foreach (DataRow dr in dsResult.Tables[0].Rows)
                        {
                            // Nullable id columns such as GenderId, CityId, SectionId, FeeGroupId
                            // and ACID map DBNull to 0. StudentMasterId, ClassMasterId, IsActive,
                            // HaveAppacces, BranchId, CategoryId, TransportId and TerminalId go
                            // straight to Convert.ToInt32, so a DBNull in any of them throws and
                            // sends the whole call to the catch. String columns become "" on
                            // DBNull. Dates become null on DBNull and are otherwise formatted as
                            // dd-MM-yyyy, so a DOB of 2010-03-07 becomes "07-03-2010". Every named
                            // column must be present in the result, or the lookup throws.
                            objStudentList.Add(new VALRIVEX.BO.Student()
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
                                SubjectList = Convert.ToString(dr["ClassSubjectList"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                HaveAppacces = Convert.ToInt32(dr["HaveAppacces"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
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
                                CBSERollNo = Convert.ToString(dr["CBSERollNo"]),

                                Height = Convert.ToString(dr["Height"]),
                                Weight = Convert.ToString(dr["weight"]),
                                BloodGroup = Convert.ToString(dr["bloodgroup"]),
                                AnyTypeAllergy = Convert.ToString(dr["AnyTypeAllergy"]),
                                anyremarks = Convert.ToString(dr["anyremarks"]),
                                eyedisease = Convert.ToString(dr["eyedisease"]),
                                SufferingAnyDisease = Convert.ToString(dr["SufferingAnyDisease"]),
                                anydisability = Convert.ToString(dr["anydisability"]),

                            });
                        }

                    }
                }

                // Success path: the procedure's code and message are passed through unchanged
                // alongside the mapped list.
                ResponseStudent res_Student;
                res_Student = new ResponseStudent();
                res_Student.responseCode = resCode;
                res_Student.responseMessage = resMessage;
                res_Student.responseObject = objStudentList;
                return res_Student;

            }
            catch (Exception ex)
            {
                StackTrace frame = new StackTrace();
                // The exception path always returns a null responseObject, while the success path
                // always returns a list, possibly empty. A caller can use this to tell the two
                // apart.
                return new ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
            }
        }
        /// <summary>
        /// Inserts or updates one student from objStudent in a single procedure call. Date strings
        /// are checked and converted before anything is sent. The response carries the procedure's
        /// code and message and a one-item list holding the student id the procedure returned.
        /// </summary>
        public ResponseStudent SaveUpdateStudentNew(VALRIVEX.BO.Student objStudent)
        {
            // Declared outside the try so that the final return after the try/catch can use it.
            ResponseStudent res_Student = null;
            try
            {
                System.Collections.Hashtable htCacheObj = new System.Collections.Hashtable();
                CommandExecutor cmdExe = new CommandExecutor(((System.Collections.Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"].ToString(), true);
                DataSet dsResult = new DataSet();
                string[] strFlexyTables = { "StudentMaster"
                                          };
                SpParameters cmdParams = new SpParameters(RdbmsType.SqlServer);
                cmdParams.Add("@ShiftRemarks", DbType.String, objStudent.ShiftRemarks, ParameterDirection.Input);
                // Sent as InputOutput, so objStudent.StudentId goes in and the procedure can write
                // a value back. That value is read after the call to fill the returned id.
                cmdParams.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.InputOutput);
                cmdParams.Add("@StudentName", DbType.String, objStudent.StudentName, ParameterDirection.Input);
                cmdParams.Add("@EnrollmentNo", DbType.String, objStudent.EnrollmentNo, ParameterDirection.Input);
                cmdParams.Add("@FatherName", DbType.String, objStudent.FatherName, ParameterDirection.Input);
                cmdParams.Add("@MotherName", DbType.String, objStudent.MotherName, ParameterDirection.Input);
                cmdParams.Add("@GenderId", DbType.Int32, objStudent.GenderId, ParameterDirection.Input);
                cmdParams.Add("@CityId", DbType.Int32, objStudent.CityId, ParameterDirection.Input);
                cmdParams.Add("@AddressLine1", DbType.String, objStudent.AddressLine1, ParameterDirection.Input);
                cmdParams.Add("@AddressLine2", DbType.String, objStudent.AddressLine2, ParameterDirection.Input);
                cmdParams.Add("@Pincode", DbType.String, objStudent.Pincode, ParameterDirection.Input);
                // Null subject lists are sent as empty strings. Other string fields are passed as
                // they are, null included.
                cmdParams.Add("@SubjectList", DbType.String, objStudent.SubjectList == null ? "" : objStudent.SubjectList, ParameterDirection.Input);
                cmdParams.Add("@SubjectIdList", DbType.String, objStudent.SubjectIdList == null ? "" : objStudent.SubjectIdList, ParameterDirection.Input);
                cmdParams.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                cmdParams.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                cmdParams.Add("@RollNo", DbType.String, objStudent.RollNo, ParameterDirection.Input);
                cmdParams.Add("@MobileNo1", DbType.String, objStudent.MobileNo1, ParameterDirection.Input);
                cmdParams.Add("@MobileNo2", DbType.String, objStudent.MobileNo2, ParameterDirection.Input);
                cmdParams.Add("@LandlineNo", DbType.String, objStudent.LandlineNo, ParameterDirection.Input);
                cmdParams.Add("@AdmissionNo", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
                cmdParams.Add("@CategoryId", DbType.Int32, objStudent.CategoryId, ParameterDirection.Input);
                cmdParams.Add("@BankAccountNo", DbType.String, objStudent.BankAccountNo, ParameterDirection.Input);
                cmdParams.Add("@TransportId", DbType.Int32, objStudent.TransportId, ParameterDirection.Input);
                cmdParams.Add("@TerminalId", DbType.Int32, objStudent.TerminalId, ParameterDirection.Input);
                cmdParams.Add("@FatherJob", DbType.String, objStudent.FatherJobName, ParameterDirection.Input);
                cmdParams.Add("@FatherMaxQualification", DbType.String, objStudent.FatherMaxQualificationName, ParameterDirection.Input);
                cmdParams.Add("@MotherJob", DbType.String, objStudent.MotherJobName, ParameterDirection.Input);
                cmdParams.Add("@MotherMaxQualification", DbType.String, objStudent.MotherMaxQualificationName, ParameterDirection.Input);
                cmdParams.Add("@AadharNumber", DbType.String, objStudent.AadharNumber, ParameterDirection.Input);

                // These four parameters are always sent as DBNull. Any StudentType or status set
                // on objStudent is not forwarded by this method.
                cmdParams.Add("@RegistrationType", DbType.String, DBNull.Value, ParameterDirection.Input);
                cmdParams.Add("@StudentType", DbType.String, DBNull.Value, ParameterDirection.Input);
                cmdParams.Add("@InsertedType", DbType.String, DBNull.Value, ParameterDirection.Input);
                cmdParams.Add("@StudentStatus", DbType.String, DBNull.Value, ParameterDirection.Input);

                // Every date field follows the same rule. A null or empty string is sent as
                // DBNull. Anything else must match dd-MM-yyyy exactly: "07-03-2010" is sent as
                // "2010-03-07", while "7-3-2010" or "2010-03-07" throws FormatException. That
                // exception reaches the catch before the procedure runs, so nothing is written.
                if (!string.IsNullOrEmpty(objStudent.AdmissionDate))
                {
                    // InvariantCulture keeps the parse independent of the server's regional
                    // settings.
                    DateTime parsedDate = DateTime.ParseExact(objStudent.AdmissionDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The date is sent as a yyyy-MM-dd string, not as a DateTime value.
                    cmdParams.Add("@AdmissionDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // DBNull is sent rather than an empty string, so the procedure receives a SQL
                    // NULL for a missing admission date.
                    cmdParams.Add("@AdmissionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                //--Parse AnniversaryDate in dd-MM-yyyy format
                if (!string.IsNullOrEmpty(objStudent.AnniversaryDate))
                {
                    // Same dd-MM-yyyy to yyyy-MM-dd conversion as the admission date: an empty
                    // value sends DBNull, and a bad format fails the whole save before execution.
                    DateTime parsedDate = DateTime.ParseExact(objStudent.AnniversaryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    cmdParams.Add("@AnniversaryDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    cmdParams.Add("@AnniversaryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }


                //-- Parse DOB in dd-MM-yyyy format
                if (!string.IsNullOrEmpty(objStudent.DOB))
                {
                    // DOB uses the same exact-format rule, so "31-02-2010" also throws, because
                    // that day does not exist.
                    DateTime parsedDate = DateTime.ParseExact(objStudent.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    cmdParams.Add("@DOB", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    cmdParams.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }     
                
                //-- Parse AWDate in dd-MM-yyyy format
                if (!string.IsNullOrEmpty(objStudent.AWDate))
                {
                    // AWDate is converted the same way. Unlike the other three dates, it is not
                    // returned by the list method in this file.
                    DateTime parsedDate = DateTime.ParseExact(objStudent.AWDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    cmdParams.Add("@AWDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    cmdParams.Add("@AWDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                }



                // Branch and school ids are sent as the Int32 values held on the object, with no
                // range check here.
                cmdParams.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                cmdParams.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                cmdParams.Add("@HaveStudy", DbType.Int32, objStudent.HaveStudy, ParameterDirection.Input);
                cmdParams.Add("@InsertedUserID", DbType.Int32, objStudent.InsertedUserID, ParameterDirection.Input);
                // The client address comes from CommonMethods.GetIPAddress() at save time, not
                // from objStudent.
                cmdParams.Add("@IPAddess", DbType.String, CommonMethods.GetIPAddress(), ParameterDirection.Input);
                cmdParams.Add("@AdmissionStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);
                // FeeGroupId is sent with DbType.String here, while the list method reads the same
                // field back as an Int32.
                cmdParams.Add("@FeeGroupId", DbType.String, objStudent.FeeGroupId, ParameterDirection.Input);
                cmdParams.Add("@FatherAadharNo", DbType.String, objStudent.FatherAadharNo, ParameterDirection.Input);
                cmdParams.Add("@MotherAadharNo", DbType.String, objStudent.MotherAadharNo, ParameterDirection.Input);
                cmdParams.Add("@FamilyIdNo", DbType.String, objStudent.FamilyIdNo, ParameterDirection.Input);
                cmdParams.Add("@ACID", DbType.Int32, objStudent.ACID, ParameterDirection.Input);
                cmdParams.Add("@HouseName", DbType.String, objStudent.HouseName, ParameterDirection.Input);
                cmdParams.Add("@SubCategory", DbType.String, objStudent.SubCategory, ParameterDirection.Input);

                cmdParams.Add("@SRNNo", DbType.String, objStudent.SRNNo, ParameterDirection.Input);
                cmdParams.Add("@ImagePath", DbType.String, objStudent.ImagePath, ParameterDirection.Input);
                cmdParams.Add("@UseTransport", DbType.String, objStudent.UseTransport, ParameterDirection.Input);
                cmdParams.Add("@UseCafeteria", DbType.String, objStudent.UseCafeteria, ParameterDirection.Input);
                cmdParams.Add("@BusNo", DbType.String, objStudent.BusNo, ParameterDirection.Input);
                cmdParams.Add("@SiblingName", DbType.String, objStudent.SiblingName, ParameterDirection.Input);
                cmdParams.Add("@SiblingClass", DbType.String, objStudent.SiblingClass, ParameterDirection.Input);

                cmdParams.Add("@FatherImage", DbType.String, objStudent.FatherImage, ParameterDirection.Input);
                cmdParams.Add("@MotherImage", DbType.String, objStudent.MotherImage, ParameterDirection.Input);
                cmdParams.Add("@GuardianImage1", DbType.String, objStudent.GuardianImage1, ParameterDirection.Input);
                cmdParams.Add("@GuardianImage2", DbType.String, objStudent.GuardianImage2, ParameterDirection.Input);
                cmdParams.Add("@EmailId", DbType.String, objStudent.EmailId, ParameterDirection.Input);

                cmdParams.Add("@AnnualIncome", DbType.String, objStudent.AnnualIncome, ParameterDirection.Input);
                cmdParams.Add("@HostelNo", DbType.String, objStudent.HostelNo, ParameterDirection.Input);

                cmdParams.Add("@RegistrationNoix", DbType.String, objStudent.RegistrationNoix, ParameterDirection.Input);
                cmdParams.Add("@RegistrationNox", DbType.String, objStudent.RegistrationNox, ParameterDirection.Input);
                cmdParams.Add("@Remarks", DbType.String, objStudent.Remarks, ParameterDirection.Input);

                cmdParams.Add("@CBSERollNoX", DbType.String, objStudent.CBSERollNoX, ParameterDirection.Input);
                cmdParams.Add("@CBSERollNoXII", DbType.String, objStudent.CBSERollNoXII, ParameterDirection.Input);
                // PermanentEducationNum is sent as Int64, the only 64-bit parameter in this call.
                cmdParams.Add("@PermanentEducationNum", DbType.Int64, objStudent.PermanentEducationNum, ParameterDirection.Input);
                // These document and status flags are sent as Boolean values straight from the
                // object.
                cmdParams.Add("@CheckBirthCertificate", DbType.Boolean, objStudent.CheckBirthCertificate, ParameterDirection.Input);
                cmdParams.Add("@CheckFamilyId", DbType.Boolean, objStudent.CheckFamilyId, ParameterDirection.Input);
                cmdParams.Add("@CheckTC", DbType.Boolean, objStudent.CheckTC, ParameterDirection.Input);
                cmdParams.Add("@CheckStudentImage", DbType.Boolean, objStudent.CheckStudentImage, ParameterDirection.Input);
                cmdParams.Add("@CheckResult", DbType.Boolean, objStudent.CheckResult, ParameterDirection.Input);
                cmdParams.Add("@CheckAadharCard", DbType.Boolean, objStudent.CheckAadharCard, ParameterDirection.Input);
                cmdParams.Add("@CheckPENNo", DbType.Boolean, objStudent.CheckPENNo, ParameterDirection.Input);
                cmdParams.Add("@CheckSRNNo", DbType.Boolean, objStudent.CheckSRNNo, ParameterDirection.Input);
                cmdParams.Add("@ChildWithSpecialNeed", DbType.Boolean, objStudent.ChildWithSpecialNeed, ParameterDirection.Input);
                cmdParams.Add("@BplHolder", DbType.Boolean, objStudent.BplHolder, ParameterDirection.Input);
                cmdParams.Add("@Minority", DbType.Boolean, objStudent.Minority, ParameterDirection.Input);
                cmdParams.Add("@Relegion", DbType.String, objStudent.Relegion, ParameterDirection.Input);
                cmdParams.Add("@Achivement", DbType.String, objStudent.Achivement, ParameterDirection.Input);
                
                
                // Fee id and amount go out as Int32, so the amount is a whole number in this call.
                cmdParams.Add("@FeeId", DbType.Int32, objStudent.FeeId, ParameterDirection.Input);
                cmdParams.Add("@Amount", DbType.Int32, objStudent.Amount, ParameterDirection.Input);

                cmdParams.Add("@ApaarId", DbType.String, objStudent.ApaarId, ParameterDirection.Input);
                

                // Output parameters that the procedure fills with its result code and message.
                cmdParams.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                cmdParams.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs the save procedure without filling a DataSet. Results come back only
                // through the output parameters and @StudentId.
                cmdExe.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateStudentNew-16-Sep-2024", cmdParams);

                string resCode = Convert.ToString(cmdParams.GetOutputParamValue("@Rcode"));
                string resMessage = Convert.ToString(cmdParams.GetOutputParamValue("@Rmessage"));
                // Reads @StudentId back after execution. If it comes back null, Convert.ToString
                // gives "" and Convert.ToInt32("") then throws, so the caller receives the code
                // "0" failure response.
                string resCode1 = Convert.ToString(cmdParams.GetOutputParamValue("@StudentId"));
                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                // The returned list holds a single Student with only StudentId set. Every other
                // field keeps its default value.
                objStudentList.Add(new VALRIVEX.BO.Student()
                {
                    StudentId = Convert.ToInt32(resCode1),
                });

                 // Success path: the procedure's own code and message are passed through
                 // unchanged.
                 res_Student = new ResponseStudent();
                res_Student.responseCode = resCode;
                res_Student.responseMessage = resMessage;
                res_Student.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                // Any exception, including a date FormatException, returns code "0", the exception
                // text and a null responseObject.
                res_Student = new ResponseStudent();
                res_Student.responseCode = "0";
                res_Student.responseMessage = ex.Message;
                res_Student.responseObject = null;
                return res_Student;
            }
            // Reached only on success, since the catch returns its own response.
            return res_Student;
        }
    }
}
