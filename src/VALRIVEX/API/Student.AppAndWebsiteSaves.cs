/*
 * Saves and reads student records by calling one stored procedure per method and wrapping the
 * outcome in a ResponseStudent with responseCode, responseMessage and responseObject. Each method
 * opens a CommandExecutor on the connection string held in the application-level "Setting" table,
 * fills an SpParameters list, appends the @Rcode and @Rmessage output parameters, runs the
 * procedure and then reads those outputs back. The two save methods run ExecuteDBQuery and use no
 * result set, while the two read methods run ExecuteDataSet and map each row of the single
 * returned table into a Student. Date strings arrive as dd-MM-yyyy and are re-sent as yyyy-MM-dd
 * text. An exception anywhere in a method is returned, not thrown, as code "0" with the exception
 * message and a null responseObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Web.UI.WebControls;







namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student : Common
    {
        public VALRIVEX.BO.ResponseStudent SaveUpdateStudentNewApp(VALRIVEX.BO.Student objStudent)
        {
            VALRIVEX.BO.ResponseStudent objResponse = null;
            try
            {
                Hashtable htParms = new Hashtable();
                // The connection string comes from the "Setting" Hashtable in
                // HttpContext.Current.Application, so this needs a live HTTP request. Without one,
                // or if the key is absent, the lookup throws and the catch below turns that into a
                // code "0" response.
                dal.CommandExecutor objDBExe = new dal.CommandExecutor(((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"].ToString(), true);
                DataSet dsStudentDetails = new DataSet();
                string[] strTableNames = { Tables.StudentMaster };

                dal.SpParameters objDBparms = new dal.SpParameters(RDBMSType);

                    // InputOutput lets the caller's StudentId go in and the procedure's value come
                    // back out. That returned value is read after the call, when the response list
                    // is built.
                    objDBparms.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.InputOutput);
                    objDBparms.Add("@StudentName", DbType.String, objStudent.StudentName, ParameterDirection.Input);
                    objDBparms.Add("@EnrollmentNo", DbType.String, objStudent.EnrollmentNo, ParameterDirection.Input);
                    objDBparms.Add("@FatherName", DbType.String, objStudent.FatherName, ParameterDirection.Input);
                    objDBparms.Add("@MotherName", DbType.String, objStudent.MotherName, ParameterDirection.Input);
                    objDBparms.Add("@GenderId", DbType.Int32, objStudent.GenderId, ParameterDirection.Input);
                    objDBparms.Add("@CityId", DbType.Int32, objStudent.CityId, ParameterDirection.Input);
                    objDBparms.Add("@AddressLine1", DbType.String, objStudent.AddressLine1, ParameterDirection.Input);
                    objDBparms.Add("@AddressLine2", DbType.String, objStudent.AddressLine2, ParameterDirection.Input);
                    objDBparms.Add("@Pincode", DbType.String, objStudent.Pincode, ParameterDirection.Input);
                    // Only the two subject lists are swapped from null to an empty string. Every
                    // other string property is passed through exactly as the caller set it.
                    objDBparms.Add("@SubjectList", DbType.String, objStudent.SubjectList == null ? "" : objStudent.SubjectList, ParameterDirection.Input);
                    objDBparms.Add("@SubjectIdList", DbType.String, objStudent.SubjectIdList == null ? "" : objStudent.SubjectIdList, ParameterDirection.Input);
                    objDBparms.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                    objDBparms.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                    objDBparms.Add("@RollNo", DbType.String, objStudent.RollNo, ParameterDirection.Input);
                    objDBparms.Add("@MobileNo1", DbType.String, objStudent.MobileNo1, ParameterDirection.Input);
                    objDBparms.Add("@MobileNo2", DbType.String, objStudent.MobileNo2, ParameterDirection.Input);
                    objDBparms.Add("@LandlineNo", DbType.String, objStudent.LandlineNo, ParameterDirection.Input);
                    objDBparms.Add("@AdmissionNo", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
                    objDBparms.Add("@CategoryId", DbType.Int32, objStudent.CategoryId, ParameterDirection.Input);
                    objDBparms.Add("@BankAccountNo", DbType.String, objStudent.BankAccountNo, ParameterDirection.Input);
                    objDBparms.Add("@TransportId", DbType.Int32, objStudent.TransportId, ParameterDirection.Input);
                    objDBparms.Add("@TerminalId", DbType.Int32, objStudent.TerminalId, ParameterDirection.Input);
                    objDBparms.Add("@FatherJob", DbType.String, objStudent.FatherJobName, ParameterDirection.Input);
                    objDBparms.Add("@FatherMaxQualification", DbType.String, objStudent.FatherMaxQualificationName, ParameterDirection.Input);
                    objDBparms.Add("@MotherJob", DbType.String, objStudent.MotherJobName, ParameterDirection.Input);
                    objDBparms.Add("@MotherMaxQualification", DbType.String, objStudent.MotherMaxQualificationName, ParameterDirection.Input);
                    objDBparms.Add("@AadharNumber", DbType.String, objStudent.AadharNumber, ParameterDirection.Input);
                    // These four parameters are always sent as DBNull on this path, whatever the
                    // Student object holds.
                    objDBparms.Add("@RegistrationType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objDBparms.Add("@StudentType", DbType.String, DBNull.Value, ParameterDirection.Input);
                    objDBparms.Add("@InsertedType", DbType.String, DBNull.Value, ParameterDirection.Input);
                objDBparms.Add("@StudentStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
                // The date must match dd-MM-yyyy exactly under the invariant culture. For example,
                // "05-03-2021" becomes "2021-03-05", while "2021-03-05" or "5-3-2021" throws a
                // FormatException, so nothing is saved and the catch reports code "0". A null or
                // empty string is sent as DBNull instead.
                if (!string.IsNullOrEmpty(objStudent.AdmissionDate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(objStudent.AdmissionDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objDBparms.Add("@AdmissionDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objDBparms.Add("@AdmissionDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }

                    // Uses the same dd-MM-yyyy to yyyy-MM-dd conversion as AdmissionDate. The
                    // value still travels as a string parameter, not a date type.
                    if (!string.IsNullOrEmpty(objStudent.AnniversaryDate))
                    {
                        DateTime parsedDate = DateTime.ParseExact(objStudent.AnniversaryDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objDBparms.Add("@AnniversaryDate", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objDBparms.Add("@AnniversaryDate", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }

                    // Uses the same conversion for date of birth. A badly formatted DOB stops the
                    // whole save through the catch block, just like the other two dates.
                    if (!string.IsNullOrEmpty(objStudent.DOB))
                    {
                        DateTime parsedDate = DateTime.ParseExact(objStudent.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                        objDBparms.Add("@DOB", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                    }
                    else
                    {
                        objDBparms.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                    }

                    objDBparms.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                    objDBparms.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                    objDBparms.Add("@HaveStudy", DbType.Int32, objStudent.HaveStudy, ParameterDirection.Input);

                    objDBparms.Add("@InsertedUserID", DbType.Int32, objStudent.InsertedUserID, ParameterDirection.Input);
                    // The caller's IP address, taken from CommonMethods.GetIPAddress, is stored
                    // with the record. The parameter name @IPAddess must match the procedure's own
                    // parameter name exactly.
                    objDBparms.Add("@IPAddess", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);


                    objDBparms.Add("@AdmissionStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);
                    // FeeGroupId is passed with DbType.String, unlike the other Id fields, which
                    // go as Int32.
                    objDBparms.Add("@FeeGroupId", DbType.String, objStudent.FeeGroupId, ParameterDirection.Input);
                    objDBparms.Add("@FatherAadharNo", DbType.String, objStudent.FatherAadharNo, ParameterDirection.Input);
                    objDBparms.Add("@MotherAadharNo", DbType.String, objStudent.MotherAadharNo, ParameterDirection.Input);

                    objDBparms.Add("@FamilyIdNo", DbType.String, objStudent.FamilyIdNo, ParameterDirection.Input);
                    objDBparms.Add("@ACID", DbType.Int32, objStudent.ACID, ParameterDirection.Input);
                    objDBparms.Add("@HouseName", DbType.String, objStudent.HouseName, ParameterDirection.Input);
                    objDBparms.Add("@SubCategory", DbType.String, objStudent.SubCategory, ParameterDirection.Input);
                    objDBparms.Add("@SRNNo", DbType.String, objStudent.SRNNo, ParameterDirection.Input);
                    objDBparms.Add("@ImagePath", DbType.String, objStudent.ImagePath, ParameterDirection.Input);

                    objDBparms.Add("@UseTransport", DbType.String, objStudent.UseTransport, ParameterDirection.Input);
                    objDBparms.Add("@UseCafeteria", DbType.String, objStudent.UseCafeteria, ParameterDirection.Input);
                    objDBparms.Add("@BusNo", DbType.String, objStudent.BusNo, ParameterDirection.Input);
                    objDBparms.Add("@SiblingName", DbType.String, objStudent.SiblingName, ParameterDirection.Input);
                    objDBparms.Add("@SiblingClass", DbType.String, objStudent.SiblingClass, ParameterDirection.Input);
                    objDBparms.Add("@FatherImage", DbType.String, objStudent.FatherImage, ParameterDirection.Input);
                    objDBparms.Add("@MotherImage", DbType.String, objStudent.MotherImage, ParameterDirection.Input);
                    objDBparms.Add("@GuardianImage1", DbType.String, objStudent.GuardianImage1, ParameterDirection.Input);
                    objDBparms.Add("@GuardianImage2", DbType.String, objStudent.GuardianImage2, ParameterDirection.Input);

                    objDBparms.Add("@EmailId", DbType.String, objStudent.EmailId, ParameterDirection.Input);
                    objDBparms.Add("@AnnualIncome", DbType.String, objStudent.AnnualIncome, ParameterDirection.Input);
                    objDBparms.Add("@HostelNo", DbType.String, objStudent.HostelNo, ParameterDirection.Input);
                    objDBparms.Add("@RegistrationNoix", DbType.String, objStudent.RegistrationNoix, ParameterDirection.Input);
                    objDBparms.Add("@RegistrationNox", DbType.String, objStudent.RegistrationNox, ParameterDirection.Input);
                    objDBparms.Add("@Remarks", DbType.String, objStudent.Remarks, ParameterDirection.Input);
                    objDBparms.Add("@CBSERollNoX", DbType.String, objStudent.CBSERollNoX, ParameterDirection.Input);
                    objDBparms.Add("@CBSERollNoXII", DbType.String, objStudent.CBSERollNoXII, ParameterDirection.Input);
                    objDBparms.Add("@FeeId", DbType.Int32, objStudent.FeeId, ParameterDirection.Input);
                    // Amount is sent as Int32, so the procedure receives a whole number.
                    objDBparms.Add("@Amount", DbType.Int32, objStudent.Amount, ParameterDirection.Input);

                    // The output parameters are seeded with 0 and an empty string. Their real
                    // values exist only after ExecuteDBQuery returns.
                    objDBparms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    objDBparms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    // The table name and DataSet prepared above are not used here, because
                    // ExecuteDBQuery reads no rows. The only results are the output parameters.
                    objDBExe.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateStudentNewApp", objDBparms);

                    // Convert.ToString turns null or DBNull into an empty string, so a procedure
                    // that leaves @Rcode or @Rmessage unset yields "" rather than a null
                    // reference.
                    string strResponseCode = Convert.ToString(objDBparms.GetOutputParamValue("@Rcode"));
                    string strResponseMessage = Convert.ToString(objDBparms.GetOutputParamValue("@Rmessage"));
                    string strStudentId= Convert.ToString(objDBparms.GetOutputParamValue("@StudentId"));
                    
                    List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                    // If @StudentId comes back empty, Convert.ToInt32("") throws a
                    // FormatException. The caller then gets code "0" even though the procedure has
                    // already run.
                    objStudentList.Add(new VALRIVEX.BO.Student { StudentId = Convert.ToInt32(strStudentId) });

                    objResponse = new VALRIVEX.BO.ResponseStudent();
                    objResponse.responseCode = strResponseCode;
                    objResponse.responseMessage = strResponseMessage;
                    objResponse.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                // Failure response: code "0", the exception's message text, and no student list. A
                // success response always carries a list instead.
                objResponse = new VALRIVEX.BO.ResponseStudent();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Sends BranchId to GetStudentIdandAdmissionNoByBranchid and returns one Student per row,
        /// each filled only with StudentId and AdmissionNo, together with the procedure's code and
        /// message.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent GetStudentIdandAdmissionNoByBranchid(VALRIVEX.BO.Student objStudent)
        {
            try
            {
                Hashtable htParms = new Hashtable();
                dal.CommandExecutor objDBExe = new dal.CommandExecutor(((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"].ToString(), true);
                DataSet dsStudentDetails = new DataSet();
                // This single name is given to the table that ExecuteDataSet loads into
                // dsStudentDetails.
                string[] strTableNames = { Tables.StudentMaster };

                dal.SpParameters objDBparms = new dal.SpParameters(RDBMSType);

                objDBparms.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);

                    objDBparms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    objDBparms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    // ExecuteDataSet fills dsStudentDetails under the name in strTableNames and
                    // also sets the output parameters read next.
                    objDBExe.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentIdandAdmissionNoByBranchid", dsStudentDetails, strTableNames, objDBparms);

                    string strResponseCode = Convert.ToString(objDBparms.GetOutputParamValue("@Rcode"));
                    string strResponseMessage = Convert.ToString(objDBparms.GetOutputParamValue("@Rmessage"));
                    List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();

                    // Rows are mapped only when exactly one table comes back. With zero tables, or
                    // more than one, the list stays empty while @Rcode and @Rmessage are still
                    // returned.
                    if (dsStudentDetails != null && dsStudentDetails.Tables.Count == 1)
                    {

                        foreach (DataRow dr in dsStudentDetails.Tables[0].Rows)
                        {
                            // The column AdmissionNumber fills the AdmissionNo property. A DBNull
                            // StudentId makes Convert.ToInt32 throw an InvalidCastException, which
                            // drops the whole list in favour of a code "0" response.
                            objStudentList.Add(new VALRIVEX.BO.Student
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"])
                            });
                        }

                    }

                    // An empty list here means the procedure returned no rows, or an unexpected
                    // number of tables. It does not mean failure.
                    return new VALRIVEX.BO.ResponseStudent()
                    {
                        responseCode = strResponseCode,
                        responseMessage = strResponseMessage,
                        responseObject = objStudentList
                    };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                ,
                };
            }
        }

        /// <summary>
        /// Sends a short registration form to SP_SaveStudentRegistrationForWebsite: branch,
        /// academic year, class, names, login type, date of birth, phones and email. It returns the
        /// procedure's code and message with an empty student list.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent SaveStudentRegistrationForWebsite(VALRIVEX.BO.Student objStudent)
        {
            VALRIVEX.BO.ResponseStudent objResponse = null;
            try
            {
                Hashtable htParms = new Hashtable();
                dal.CommandExecutor objDBExe = new dal.CommandExecutor(((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"].ToString(), true);
                DataSet dsStudentDetails = new DataSet();
                string[] strTableNames = { Tables.StudentMaster };

                dal.SpParameters objDBparms = new dal.SpParameters(RDBMSType);

                

                // The branch and class are each sent twice, once as an id and once as a display
                // name. Both come straight from the caller.
                objDBparms.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objDBparms.Add("@BranchName", DbType.String, objStudent.BranchName, ParameterDirection.Input);

                objDBparms.Add("@AcademicYear", DbType.String, objStudent.AcademicYear, ParameterDirection.Input);
                objDBparms.Add("@AdmissionStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);

                objDBparms.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objDBparms.Add("@ClassName", DbType.String, objStudent.ClassName, ParameterDirection.Input);
                // The student's name goes to the procedure as @Name, not @StudentName as in the
                // app save.
                objDBparms.Add("@Name", DbType.String, objStudent.StudentName, ParameterDirection.Input);
                objDBparms.Add("@FatherName", DbType.String, objStudent.FatherName, ParameterDirection.Input);
                objDBparms.Add("@MotherName", DbType.String, objStudent.MotherName, ParameterDirection.Input);

                // LoginType is passed unchanged from the caller as a string.
                objDBparms.Add("@LoginType", DbType.String, objStudent.LoginType, ParameterDirection.Input);
                // Uses the same dd-MM-yyyy parsing as the app save. A missing DOB becomes DBNull,
                // and a malformed one ends in a code "0" response.
                if (!string.IsNullOrEmpty(objStudent.DOB))
                {
                    DateTime parsedDate = DateTime.ParseExact(objStudent.DOB, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    objDBparms.Add("@DOB", DbType.String, parsedDate.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    objDBparms.Add("@DOB", DbType.String, DBNull.Value, ParameterDirection.Input);
                }



                  
                  
            
                    objDBparms.Add("@MobileNo1", DbType.String, objStudent.MobileNo1, ParameterDirection.Input);
                    objDBparms.Add("@MobileNo2", DbType.String, objStudent.MobileNo2, ParameterDirection.Input);

              
                    // This path reads the Email property for @EmailId, while
                    // SaveUpdateStudentNewApp reads EmailId. A caller of this method must
                    // therefore set Email.
                    objDBparms.Add("@EmailId", DbType.String, objStudent.Email, ParameterDirection.Input);


                objDBparms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objDBparms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // No StudentId parameter is sent or read back, so the response cannot tell the
                // caller which record was created.
                objDBExe.ExecuteDBQuery(CommandType.StoredProcedure, "SP_SaveStudentRegistrationForWebsite", objDBparms);

                string strResponseCode = Convert.ToString(objDBparms.GetOutputParamValue("@Rcode"));
                string strResponseMessage = Convert.ToString(objDBparms.GetOutputParamValue("@Rmessage"));

                // On success the response object is an empty list, and on failure it is null.
                // Callers can tell the two apart by this as well as by the code.
                List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();
                
                objResponse = new VALRIVEX.BO.ResponseStudent();
                objResponse.responseCode = strResponseCode;
                objResponse.responseMessage = strResponseMessage;
                objResponse.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                objResponse = new VALRIVEX.BO.ResponseStudent();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }
            return objResponse;
        }

        /// <summary>
        /// Sends ClassId and BranchId to SP_GetStudentBasicDetails and returns one Student per row,
        /// filled with id, names, both mobile numbers, class name and user name.
        /// </summary>
        public VALRIVEX.BO.ResponseStudent GetStudentBasicDetails(VALRIVEX.BO.Student objStudent)
        {
            try
            {
                Hashtable htParms = new Hashtable();
                dal.CommandExecutor objDBExe = new dal.CommandExecutor(((Hashtable)(System.Web.HttpContext.Current.Application["Setting"]))["ConnectionString"].ToString(), true);
                DataSet dsStudentDetails = new DataSet();
                string[] strTableNames = { Tables.StudentMaster };

                dal.SpParameters objDBparms = new dal.SpParameters(RDBMSType);

                objDBparms.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objDBparms.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);

                // The outputs are declared before the call so that ExecuteDataSet can fill them.
                // They are read only after the DataSet is loaded.
                objDBparms.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                    objDBparms.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                    objDBExe.ExecuteDataSet(CommandType.StoredProcedure, "SP_GetStudentBasicDetails", dsStudentDetails, strTableNames, objDBparms);

                    string strResponseCode = Convert.ToString(objDBparms.GetOutputParamValue("@Rcode"));
                    string strResponseMessage = Convert.ToString(objDBparms.GetOutputParamValue("@Rmessage"));
                    List<VALRIVEX.BO.Student> objStudentList = new List<VALRIVEX.BO.Student>();

                    // As in the branch lookup, exactly one table must come back. Otherwise the
                    // list is returned empty, still carrying the procedure's code and message.
                    if (dsStudentDetails != null && dsStudentDetails.Tables.Count == 1)
                    {

                        foreach (DataRow dr in dsStudentDetails.Tables[0].Rows)
                        {
                            // Convert.ToString turns DBNull text columns into empty strings, so
                            // missing names or phones come back as "". A null StudentId, or a
                            // missing column such as UserName, throws an exception, and the catch
                            // turns it into a code "0" response.
                            objStudentList.Add(new VALRIVEX.BO.Student
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                UserName = Convert.ToString(dr["UserName"])
                            });
                        }

                    }

                    // Success response: the procedure's own code and message, plus the mapped
                    // list, which may be empty.
                    return new VALRIVEX.BO.ResponseStudent()
                    {
                        responseCode = strResponseCode,
                        responseMessage = strResponseMessage,
                        responseObject = objStudentList
                    };
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                return new VALRIVEX.BO.ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                ,
                };
            }
        }

    }
}
