/*
 * Maps BO.Student requests onto SQL Server stored procedures for five student operations: a bulk
 * update of chosen column values, a save of a full student record with sibling details, a filtered
 * list, a lookup by student, class and branch, and a branch shift. Every method builds its own
 * CommandExecutor from the "ConnectionString" entry of the application-level "Setting" Hashtable
 * and fills an SpParameters set. It then runs one procedure and reads the @Rcode and @Rmessage
 * output values into a ResponseStudent. Any exception is caught and turned into a ResponseStudent
 * with responseCode "0", the exception message and a null responseObject. The methods share no
 * state with each other, so they can be called in any order.
 */
using BusinessLayer.VALRIVEX.BO;
using dal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Web;


namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student :Common
    {

        /// <summary>
        /// Flattens every selected entry into one in-memory table and sends the whole batch in a
        /// single stored-procedure call, so all the changes go to the database in one round trip
        /// rather than one call per student.
        /// </summary>
        public ResponseStudent UpdateStudentInBulkWithSelectedValue(BO.Student objStudent)
        {
            ResponseStudent objResponse = null;
            try
            {
                Hashtable ht = new Hashtable();
                // The connection string comes from HttpContext.Current, so this only works inside
                // a web request. Outside one, HttpContext.Current is null and the resulting
                // NullReferenceException is returned through the catch block as responseCode "0".
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableList = { "Question" };
                // SQL Server maps the columns of a table-valued parameter by position, not by
                // name. The order StudentId, columnName, columnValue, BranchId, ClassId, Row must
                // therefore match the table type the procedure declares.
                System.Data.DataTable studentIds = new System.Data.DataTable();
                // Gives each entry a 1-based sequence number in the Row column. For example, three
                // selected entries are numbered 1, 2 and 3, which lets the procedure tell apart
                // entries that name the same student.
                int row = 1;
                // The columns are added without a DataType, so they default to string. Every
                // value, ids included, reaches the procedure as text; for example, a ClassId of 5
                // is stored as "5".
                studentIds.Columns.Add("StudentId");
                studentIds.Columns.Add("columnName");
                studentIds.Columns.Add("columnValue");
                studentIds.Columns.Add("BranchId");
                studentIds.Columns.Add("ClassId");
                studentIds.Columns.Add("Row");
                // An empty selection still makes the call, but with an empty table. A null
                // StudentBulkUpdationSelected throws here and ends up in the catch block.
                foreach (BO.StudentBulkUpdationSelected selected in objStudent.StudentBulkUpdationSelected)
                {
                    studentIds.Rows.Add(selected.StudentId, selected.columnName, selected.columnValue, selected.BranchId, selected.ClassId, row);
                    row = row + 1;
                }
                SpParameters param = new SpParameters(RdbmsType.SqlServer);

                // SqlDbType.Structured sends the DataTable as a table-valued parameter, which is
                // why AddSQL is used here instead of the DbType-based Add.
                param.AddSQL("@StudentList", SqlDbType.Structured, studentIds, ParameterDirection.Input);
                // Both output parameters are declared only so the procedure can write to them. The
                // initial 0 and "" are placeholders, and the values that matter are read back
                // after execution.
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // This runs as a non-query, so no result set is read. The outcome is known only
                // through the two output parameters.
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "[dbo].[UpdateStudentInBulkWithSelectedValue]", param);
                // Convert.ToString turns a DBNull output into "". Because this string is later
                // passed through Convert.ToInt32 when the response entry is built, an empty or
                // non-numeric code throws FormatException and the call reports "0" from the catch
                // block.
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                

                List<BO.Student> objStudentList = new List<BO.Student>();
                objStudentList.Add(new BO.Student
                {

                    StudentId = Convert.ToInt32(Rcode),


                });
                // On success, the response carries the procedure's own code and message unchanged,
                // plus a one-element list.
                objResponse = new ResponseStudent();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                // Failures are reported in the same shape as successes, with responseCode "0", so
                // callers must also use "0" to detect exceptions. The message is the raw exception
                // text.
                objResponse = new ResponseStudent();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }

            return objResponse;

        }

        /// <summary>
        /// Sends the complete student record, including sibling, parent, document-checklist and fee
        /// fields, to SP_AddUpdateStudentNewwithSibling. It returns the student id that the
        /// procedure writes back, so the caller learns the id of a newly added record.
        /// </summary>
        public ResponseStudent SaveUpdateStudentNewHoly(BO.Student objStudent)
        {
            ResponseStudent objResponse = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableList = { "StudentMaster" };
                dal.SpParameters param = new dal.SpParameters(dal.RdbmsType.SqlServer);
                param.Add("@ShiftRemarks", DbType.String, objStudent.ShiftRemarks, ParameterDirection.Input);
                // @StudentId is InputOutput: the caller's id goes in, and whatever the procedure
                // leaves in it is read back after execution as the id returned in the response.
                param.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.InputOutput);
                param.Add("@StudentName", DbType.String, objStudent.StudentName, ParameterDirection.Input);
                param.Add("@EnrollmentNo", DbType.String, objStudent.EnrollmentNo, ParameterDirection.Input);
                param.Add("@FatherName", DbType.String, objStudent.FatherName, ParameterDirection.Input);
                param.Add("@MotherName", DbType.String, objStudent.MotherName, ParameterDirection.Input);
                param.Add("@GenderId", DbType.Int32, objStudent.GenderId, ParameterDirection.Input);
                param.Add("@CityId", DbType.Int32, objStudent.CityId, ParameterDirection.Input);
                param.Add("@AddressLine1", DbType.String, objStudent.AddressLine1, ParameterDirection.Input);
                param.Add("@AddressLine2", DbType.String, objStudent.AddressLine2, ParameterDirection.Input);
                param.Add("@Pincode", DbType.String, objStudent.Pincode, ParameterDirection.Input);
                // Only the two subject strings are replaced with "" when null. Every other string
                // field is passed through as it is, null included.
                param.Add("@SubjectList", DbType.String, objStudent.SubjectList == null ? "" : objStudent.SubjectList, ParameterDirection.Input);
                param.Add("@SubjectIdList", DbType.String, objStudent.SubjectIdList == null ? "" : objStudent.SubjectIdList, ParameterDirection.Input);
                param.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                param.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                param.Add("@RollNo", DbType.String, objStudent.RollNo, ParameterDirection.Input);
                param.Add("@MobileNo1", DbType.String, objStudent.MobileNo1, ParameterDirection.Input);
                param.Add("@MobileNo2", DbType.String, objStudent.MobileNo2, ParameterDirection.Input);
                param.Add("@LandlineNo", DbType.String, objStudent.LandlineNo, ParameterDirection.Input);
                param.Add("@AdmissionNo", DbType.String, objStudent.AdmissionNo, ParameterDirection.Input);
                param.Add("@CategoryId", DbType.Int32, objStudent.CategoryId, ParameterDirection.Input);
                param.Add("@BankAccountNo", DbType.String, objStudent.BankAccountNo, ParameterDirection.Input);
                param.Add("@TransportId", DbType.Int32, objStudent.TransportId, ParameterDirection.Input);
                param.Add("@TerminalId", DbType.Int32, objStudent.TerminalId, ParameterDirection.Input);
                param.Add("@FatherJob", DbType.String, objStudent.FatherJobName, ParameterDirection.Input);
                param.Add("@FatherMaxQualification", DbType.String, objStudent.FatherMaxQualificationName, ParameterDirection.Input);
                param.Add("@MotherJob", DbType.String, objStudent.MotherJobName, ParameterDirection.Input);
                param.Add("@MotherMaxQualification", DbType.String, objStudent.MotherMaxQualificationName, ParameterDirection.Input);
                param.Add("@AadharNumber", DbType.String, objStudent.AadharNumber, ParameterDirection.Input);
                // These four parameters are always sent as DBNull, whatever the incoming object
                // holds, so this method never passes values for them.
                param.Add("@RegistrationType", DbType.String, DBNull.Value, ParameterDirection.Input);
                param.Add("@StudentType", DbType.String, DBNull.Value, ParameterDirection.Input);
                param.Add("@InsertedType", DbType.String, DBNull.Value, ParameterDirection.Input);
                param.Add("@StudentStatus", DbType.String, DBNull.Value, ParameterDirection.Input);
				param.Add("@SiblingAdmissionNo", DbType.String, objStudent.SiblingAdmissionNo, ParameterDirection.Input);
                // Dates arrive as "dd-MM-yyyy" text and are sent as "yyyy-MM-dd" text. For
                // example, "07-03-2015" is parsed as 7 March 2015 and sent as "2015-03-07". Any
                // other form, such as "7-3-2015" or "2015-03-07", makes ParseExact throw
                // FormatException, so the whole save fails with responseCode "0".
                if (!string.IsNullOrEmpty(objStudent.AdmissionDate))
                {
                    DateTime dateTime = DateTime.ParseExact(objStudent.AdmissionDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    param.Add("@AdmissionDate", DbType.String, dateTime.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    // A null or empty date is sent as DBNull rather than as an empty string.
                    param.Add("@AdmissionDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                }

                // This follows the same rule as the admission date: strict "dd-MM-yyyy" in,
                // "yyyy-MM-dd" out, DBNull when empty.
                if (!string.IsNullOrEmpty(objStudent.AnniversaryDate))
                {
                    DateTime dateTime = DateTime.ParseExact(objStudent.AnniversaryDate, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    param.Add("@AnniversaryDate", DbType.String, dateTime.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@AnniversaryDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                }
                // The date of birth uses the same strict format. It matches the "dd-MM-yyyy" text
                // that the list and lookup methods produce, so a record read through them can be
                // saved back without reformatting.
                if (!string.IsNullOrEmpty(objStudent.DOB))
                {
                    DateTime dateTime = DateTime.ParseExact(objStudent.DOB, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    param.Add("@DOB", DbType.String, dateTime.ToString("yyyy-MM-dd"), ParameterDirection.Input);
                }
                else
                {
                    param.Add("@DOB", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                }
                param.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
				param.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                param.Add("@HaveStudy", DbType.Int32, objStudent.HaveStudy, ParameterDirection.Input);
                param.Add("@InsertedUserID", DbType.Int32, objStudent.InsertedUserID, ParameterDirection.Input);
                // The parameter name keeps the spelling "@IPAddess". The value is whatever
                // CommonMethods.GetIPAddress returns at the time of the call.
                param.Add("@IPAddess", DbType.String, BusinessLayer.CommonClass.CommonMethods.GetIPAddress(), ParameterDirection.Input);
                // Added New Fields
                param.Add("@AdmissionStatus", DbType.String, objStudent.AdmissionStatus, ParameterDirection.Input);
                // FeeGroupId is sent as a string here, while GetStudentListWithFilterWithSchoolid
                // reads FeeGroupId back as an Int32, so the procedure has to accept its text form.
                param.Add("@FeeGroupId", DbType.String, objStudent.FeeGroupId, ParameterDirection.Input);
                param.Add("@FatherAadharNo", DbType.String, objStudent.FatherAadharNo, ParameterDirection.Input);
                param.Add("@MotherAadharNo", DbType.String, objStudent.MotherAadharNo, ParameterDirection.Input);
                param.Add("@FamilyIdNo", DbType.String, objStudent.FamilyIdNo, ParameterDirection.Input);
                param.Add("@ACID", DbType.Int32, objStudent.ACID, ParameterDirection.Input);
                param.Add("@HouseName", DbType.String, objStudent.HouseName, ParameterDirection.Input);
                param.Add("@SubCategory", DbType.String, objStudent.SubCategory, ParameterDirection.Input);
                param.Add("@SRNNo", DbType.String, objStudent.SRNNo, ParameterDirection.Input);
                param.Add("@ImagePath", DbType.String, objStudent.ImagePath, ParameterDirection.Input);
                param.Add("@UseTransport", DbType.String, objStudent.UseTransport, ParameterDirection.Input);
                param.Add("@UseCafeteria", DbType.String, objStudent.UseCafeteria, ParameterDirection.Input);
                param.Add("@BusNo", DbType.String, objStudent.BusNo, ParameterDirection.Input);
                param.Add("@SiblingName", DbType.String, objStudent.SiblingName, ParameterDirection.Input);
                param.Add("@SiblingClass", DbType.String, objStudent.SiblingClass, ParameterDirection.Input);
                param.Add("@FatherImage", DbType.String, objStudent.FatherImage, ParameterDirection.Input);
                param.Add("@MotherImage", DbType.String, objStudent.MotherImage, ParameterDirection.Input);
                param.Add("@GuardianImage1", DbType.String, objStudent.GuardianImage1, ParameterDirection.Input);
                param.Add("@GuardianImage2", DbType.String, objStudent.GuardianImage2, ParameterDirection.Input);
                param.Add("@EmailId", DbType.String, objStudent.EmailId, ParameterDirection.Input);
                param.Add("@AnnualIncome", DbType.String, objStudent.AnnualIncome, ParameterDirection.Input);
                param.Add("@HostelNo", DbType.String, objStudent.HostelNo, ParameterDirection.Input);
                param.Add("@RegistrationNoix", DbType.String, objStudent.RegistrationNoix, ParameterDirection.Input);
                param.Add("@RegistrationNox", DbType.String, objStudent.RegistrationNox, ParameterDirection.Input);
                param.Add("@Remarks", DbType.String, objStudent.Remarks, ParameterDirection.Input);
                param.Add("@CBSERollNoX", DbType.String, objStudent.CBSERollNoX, ParameterDirection.Input);
                param.Add("@CBSERollNoXII", DbType.String, objStudent.CBSERollNoXII, ParameterDirection.Input);
                // PermanentEducationNum is the only 64-bit parameter in this call.
                param.Add("@PermanentEducationNum", DbType.Int64, objStudent.PermanentEducationNum, ParameterDirection.Input);
				 // These eight Boolean flags are passed straight from the object, one per
				 // checklist item, with no conversion.
				 param.Add("@CheckBirthCertificate", DbType.Boolean, objStudent.CheckBirthCertificate, ParameterDirection.Input);
                param.Add("@CheckFamilyId", DbType.Boolean, objStudent.CheckFamilyId, ParameterDirection.Input);
                param.Add("@CheckTC", DbType.Boolean, objStudent.CheckTC, ParameterDirection.Input);
                param.Add("@CheckStudentImage", DbType.Boolean, objStudent.CheckStudentImage, ParameterDirection.Input);
                param.Add("@CheckResult", DbType.Boolean, objStudent.CheckResult, ParameterDirection.Input);
                param.Add("@CheckAadharCard", DbType.Boolean, objStudent.CheckAadharCard, ParameterDirection.Input);
                param.Add("@CheckPENNo", DbType.Boolean, objStudent.CheckPENNo, ParameterDirection.Input);
                param.Add("@CheckSRNNo", DbType.Boolean, objStudent.CheckSRNNo, ParameterDirection.Input);
                param.Add("@FeeId", DbType.Int32, objStudent.FeeId, ParameterDirection.Input);
                param.Add("@Amount", DbType.Int32, objStudent.Amount, ParameterDirection.Input);

                // Declared last, after all the inputs. The values that matter are read back once
                // the procedure has run.
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This is a non-query call. The new or updated id, the code and the message all
                // come back only through output parameters.
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddUpdateStudentNewwithSibling", param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                // A DBNull id becomes "" here. Convert.ToInt32 then throws FormatException when
                // the response entry is built, so a save that returns no id is reported as "0"
                // even if the procedure succeeded.
                string StudentId = Convert.ToString(param.GetOutputParamValue("@StudentId"));

                List<BO.Student> objStudentList = new List<BO.Student>();
                objStudentList.Add(new BO.Student
                {

                    StudentId = Convert.ToInt32(StudentId),


                });
                // The success response carries one BO.Student that holds only the returned
                // StudentId, with every other field left at its default.
                objResponse = new ResponseStudent();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                // Exceptions, including date parse failures and a missing HTTP context, all
                // produce responseCode "0" with the exception's message.
                objResponse = new ResponseStudent();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }

            return objResponse;

        }




        /// <summary>
        /// Asks SP_GETStudentListWithFilterWithSchoolid for students matching the given Action,
        /// class, section, branch, student and school values. It maps each returned row into a
        /// fully populated BO.Student, so the result can feed list screens and later edits.
        /// </summary>
        public ResponseStudent GetStudentListWithFilterWithSchoolid(BO.Student objStudent)
        {

            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableList = { "StudentMaster" };
                dal.SpParameters param = new dal.SpParameters(dal.RdbmsType.SqlServer);
                param.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                param.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                param.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                param.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                param.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // The data set is filled through ExecuteDataSet with tableList passed alongside
                // it. The output codes become readable only after this call returns.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "SP_GETStudentListWithFilterWithSchoolid", ds, tableList, param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    // Rows are mapped only when exactly one result table comes back. With zero
                    // tables, or two or more, the list stays empty, yet the procedure's code and
                    // message are still returned as a success-shaped response.
                    if (ds.Tables.Count == 1)
                    {
                        // Each column named below must exist in the result, or the indexer throws
                        // and the whole call returns "0". Integer columns read with a plain
                        // Convert.ToInt32, such as GenderId or CityId, throw InvalidCastException
                        // on NULL. Text columns read with Convert.ToString turn NULL into "".
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            
                            // The three date fields are turned into "dd-MM-yyyy" text, the same
                            // form the save method parses; for example, a DOB of 2015-03-07
                            // becomes "07-03-2015". FeeGroupId, ACID and IsDND fall back to 0 or
                            // false when NULL. AdmissionNumber fills both AdmissionNo and
                            // AdmissionNumber.
                            objStudentList.Add(new BO.Student
                            {
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                EnrollmentNo = Convert.ToString(dr["EnrollmentNo"]),
                                Gender = Convert.ToString(dr["Gender"]),
                                GenderId = Convert.ToInt32(dr["GenderId"]),
                                CityName = Convert.ToString(dr["CityName"]),
                                CityId = Convert.ToInt32(dr["CityId"]),
                                State = Convert.ToString(dr["StateName"]),
                                StateId = Convert.ToInt32(dr["StateMasterId"]),
                                CountryName = Convert.ToString(dr["CountryName"]),
                                CountryId = Convert.ToInt32(dr["CountryMasterId"]),
                                Pincode = Convert.ToString(dr["Pincode"]),
                                DOB = dr["DOB"] == DBNull.Value ? null : dr["DOB"] == null ? null : Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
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
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                                AnniversaryDate = dr["anniversaryDate"] == DBNull.Value ? null : dr["anniversaryDate"] == null ? null : Convert.ToDateTime(dr["anniversaryDate"]).ToString("dd-MM-yyyy"),
                                AdmissionDate = dr["AdmissionDate"]  == DBNull.Value ? null : dr["AdmissionDate"] == null ? null : Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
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
                                // (Added for Additional Fields)
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                FeeGroupId = dr["FeeGroupId"] == DBNull.Value ? 0 : dr["FeeGroupId"] == null ? 0 : Convert.ToInt32(dr["FeeGroupId"].ToString()),
                                FeeGroupName = Convert.ToString(dr["FeeGroup"]),
                                FatherAadharNo = Convert.ToString(dr["FatherAadharNo"]),
                                MotherAadharNo = Convert.ToString(dr["MotherAadharNo"]),
                                FamilyIdNo = Convert.ToString(dr["FamilyIdNo"]),
                                ACID = dr["ACID"] == DBNull.Value ? 0 : dr["ACID"] == null ? 0 : Convert.ToInt32(dr["ACID"].ToString()),
                                HouseName = Convert.ToString(dr["HouseName"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                StudentType = Convert.ToString(dr["StudentType"]),
                                SRNNo = Convert.ToString(dr["SRNNo"]),
                                SubCategory = Convert.ToString(dr["SubCategory"]),
                                IsDnd = dr["IsDND"] == DBNull.Value ? false :dr["IsDND"] == null ? false : Convert.ToBoolean(dr["IsDND"]),
                                AppDownload = Convert.ToString(dr["AppDownload"]),
                                RegistrationNox=Convert.ToString(dr["RegistrationNox"]),
                                CbseRegNo=Convert.ToString(dr["CbseRegNo"]),
                                CbseRegNo2=Convert.ToString(dr["CbseRegNo2"]),
                                CompanyCode=Convert.ToString(dr["CompanyCode"]),
                                Username=Convert.ToString(dr["Username"]),
                            });


                        }
                    }
                }

                // A successful call returns the procedure's code and message with the list, which
                // may be empty when no rows matched.
                return new ResponseStudent()
                {
                    responseCode = Rcode,
                    responseMessage = Rmessage,
                    responseObject = objStudentList
                };

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();

                // Any failure, including a missing column or a NULL in a strictly converted
                // column, discards rows already mapped and returns "0" with the exception message.
                return new ResponseStudent()
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
            }

        }



        /// <summary>
        /// Looks up students by class, student and branch through GetStudentByStudentIdandClassid.
        /// Unlike the list method, it treats an empty result as a failure and also fills
        /// RecordCount.
        /// </summary>
        public BO.ResponseStudent GetStudentByStudentIdandClassid(BO.Student objStudent)
        {

            ResponseStudent objResponse = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                DataSet ds = new DataSet();
                string[] tableList = { "StudentMaster" };
                dal.SpParameters param = new dal.SpParameters(dal.RdbmsType.SqlServer);

                param.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                param.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                param.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);

                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // The procedure fills the data set, and the output codes can be read only after
                // this call returns.
                ce.ExecuteDataSet(CommandType.StoredProcedure, "GetStudentByStudentIdandClassid", ds, tableList, param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (ds != null)
                {
                    // Mapping happens only when there is exactly one result table with at least
                    // one row. Otherwise the else branch builds a "record not exist" response.
                    if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count>0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {

                            // This is a narrower mapping than the list method's. Only identity,
                            // parent, class, section, roll and OnlineWebId fields are filled, and
                            // NULL in the integer columns other than OnlineWebId throws
                            // InvalidCastException.
                            objStudentList.Add(new BO.Student
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AdmissionNumber = Convert.ToString(dr["AdmissionNumber"]),
                                DOB = dr["DOB"] == DBNull.Value ? null : dr["DOB"] == null ? null : Convert.ToDateTime(dr["DOB"]).ToString("dd-MM-yyyy"),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                ClassName = Convert.ToString(dr["ClassName"]),
                                ClassId = Convert.ToInt32(dr["ClassId"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                SectionId = Convert.ToInt32(dr["SectionId"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                OnlineWebId = dr["OnlineWebId"] == DBNull.Value ? 0 : dr["OnlineWebId"] == null ? 0 : Convert.ToInt32(dr["OnlineWebId"].ToString()),
                                
                            });
                        }

                        objResponse = new ResponseStudent();
                        // RecordCount equals the number of rows mapped, which is also the size of
                        // responseObject. For example, two matching rows give RecordCount 2 and a
                        // two-element list.
                        objResponse.RecordCount = ds.Tables[0].Rows.Count;
                        objResponse.responseCode = Rcode;
                        objResponse.responseMessage = Rmessage;
                        objResponse.responseObject = objStudentList;
                    }
                    else
                    {
                        // The procedure's own code and message are discarded here in favour of a
                        // fixed "0" and "record not exist", so callers cannot tell this case apart
                        // from other failures by the code alone.
                        objResponse = new ResponseStudent();
                        objResponse.RecordCount = 0;
                        objResponse.responseCode = "0";
                        objResponse.responseMessage = "record not exist";
                        objResponse.responseObject = null;
                    }
                }

                return objResponse;

            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();

                // Exceptions give responseCode "0" with the exception message and leave
                // RecordCount at its default.
                objResponse = new ResponseStudent();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }

        }


        /// <summary>
        /// Sends one student's branch shift to the SavedetailsShiftBranch procedure: the source and
        /// target branch, the target class and section, fee group, route, remarks and who made the
        /// shift. It reports the procedure's code and message back to the caller.
        /// </summary>
        public ResponseStudent SavedetailsShiftBranch(BO.Student objStudent)
        {
            ResponseStudent objResponse = null;
            try
            {
                Hashtable ht = new Hashtable();
                CommandExecutor ce = new CommandExecutor((string)((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"], true);
                string[] tableList = { "StudentMaster" };
                dal.SpParameters param = new dal.SpParameters(dal.RdbmsType.SqlServer);
                // This method reads the ID-suffixed properties (StudentID, ToBranchID,
                // FromBranchID, SectionID, ClassID) rather than the StudentId, ClassId and
                // SectionId used by the other methods, so callers must fill those particular
                // properties.
                param.Add("@StudentID", DbType.Int32, objStudent.StudentID, ParameterDirection.Input);
                param.Add("@AdmissionNumber", DbType.String, objStudent.AdmissionNumber, ParameterDirection.Input);

                param.Add("@ToBranchID", DbType.Int32, objStudent.ToBranchID, ParameterDirection.Input);
                param.Add("@FromBranchID", DbType.Int32, objStudent.FromBranchID, ParameterDirection.Input);
                param.Add("@Remarks", DbType.String, objStudent.Remarks, ParameterDirection.Input);
                param.Add("@SchoolId", DbType.Int32, objStudent.SchoolId, ParameterDirection.Input);
                param.Add("@SectionID", DbType.Int32, objStudent.SectionID, ParameterDirection.Input);
                param.Add("@ClassID", DbType.Int32, objStudent.ClassID, ParameterDirection.Input);
                

                // FeeGroup, RouteID and ShiftBy are all sent as strings, RouteID included.
                param.Add("@FeeGroup", DbType.String, objStudent.FeeGroup, ParameterDirection.Input);
                param.Add("@RouteID", DbType.String, objStudent.RouteID, ParameterDirection.Input);
                param.Add("@ShiftBy", DbType.String, objStudent.ShiftBy, ParameterDirection.Input);
                param.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                param.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // This is a non-query call, and its only results are the two output parameters
                // read next.
                ce.ExecuteDBQuery(CommandType.StoredProcedure, "SavedetailsShiftBranch", param);
                string Rcode = Convert.ToString(param.GetOutputParamValue("@Rcode"));
                string Rmessage = Convert.ToString(param.GetOutputParamValue("@Rmessage"));

                // The response's code and message come directly from the procedure's outputs.
                objResponse = new ResponseStudent();
                objResponse.responseCode = Rcode;
                objResponse.responseMessage = Rmessage;
                objResponse.responseObject = objStudentList;

            }
            catch (Exception ex)
            {
                // Failures follow the same convention as the rest of the class: responseCode "0",
                // the exception message and a null responseObject.
                objResponse = new ResponseStudent();
                objResponse.responseCode = "0";
                objResponse.responseMessage = ex.Message;
                objResponse.responseObject = null;
                return objResponse;
            }

            return objResponse;

        }


    }
}
