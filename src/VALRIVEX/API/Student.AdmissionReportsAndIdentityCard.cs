/*
 * Loads and saves student and staff data by calling SQL Server stored procedures through the dal
 * command executor, and wraps each outcome in a BO.ResponseStudent. All seven methods follow the
 * same path. Each reads the connection string from the "Setting" hashtable in ASP.NET application
 * state, fills an SpParameters set from fields of the incoming BO.Student, runs a procedure, and
 * copies the @Rcode and @Rmessage output values into the response. The read methods turn rows of
 * the first returned table into new BO.Student objects. The two write methods run their procedure
 * without reading a result set. None of these methods keeps state between calls, and each catches
 * any exception and reports it as responseCode "0" with the exception message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace BusinessLayer.VALRIVEX.API
{
    public partial class Student:Common
    {

        /// <summary>
        /// Does no setup. Each method below fetches its own settings and builds its own command on
        /// every call, so nothing set here affects later calls.
        /// </summary>
        public Student()
        {

        }
        #region Properties


        #endregion

        /// <summary>
        /// Returns the students named by StudentIdList within a branch, class and section, with a
        /// game name on each row. Action and the id list go to the procedure as plain strings, and
        /// any splitting or branching on them happens there.
        /// </summary>
        public BO.ResponseStudent GetStudentGameList(BO.Student objStudent)
        {
            try
            {
                // Needs a live HTTP request. HttpContext.Current is read here, so a call with no
                // request context throws, and the catch block turns that into a responseCode "0"
                // reply. The "Setting" entry must be a Hashtable holding a "ConnectionString"
                // string.
                System.Collections.Hashtable objSettings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                dal.CommandExecutor objCommand = new dal.CommandExecutor((string)objSettings["ConnectionString"], true);
                // This name array goes to ExecuteDataSet together with the DataSet it fills. The
                // mapping code below reads the result by index 0, not by this name.
                string[] objDatatableName = { "StudentMaster" };
                // A fresh DataSet on each call means rows from an earlier call can never appear in
                // this response.
                DataSet objGetBO = new DataSet();
                dal.SpParameters objSP = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSP.Add("@Action", DbType.String, objStudent.Action, ParameterDirection.Input);
                objSP.Add("@StudentIdList", DbType.String, objStudent.StudentIdList, ParameterDirection.Input);
                objSP.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSP.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSP.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                // The output parameters are seeded with 0 and an empty string. Their values are
                // read back by name after the call, so these names must match the names passed to
                // GetOutputParamValue below.
                objSP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetStudenAssigntGameList", objGetBO, objDatatableName, objSP);
                // Read only after ExecuteDataSet returns, because the call is what fills the
                // output values. Both values are converted to strings so they drop straight into
                // responseCode and responseMessage.
                string c = Convert.ToString(objSP.GetOutputParamValue("@Rcode"));
                string cm = Convert.ToString(objSP.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (objGetBO != null)
                {
                    // Unlike the other readers in this file, this one accepts any number of tables
                    // and maps only the first. Extra result sets are ignored rather than leaving
                    // the list empty.
                    if (objGetBO.Tables.Count > 0)
                    {
                        // Rows are copied in the order the procedure returns them. An empty table
                        // gives an empty list, while the procedure's code and message are still
                        // passed on.
                        foreach (DataRow dr in objGetBO.Tables[0].Rows)
                        {
                            // Only five columns are read, and each must exist in the result or the
                            // DataRow indexer throws. StudentId uses Convert.ToInt32 with no
                            // DBNull guard, so a null id fails the whole call with code "0". The
                            // string columns turn DBNull into an empty string.
                            objStudentList.Add(new BO.Student
                            {
                                StudentId = Convert.ToInt32(dr["StudentId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                GameName = Convert.ToString(dr["GameName"]),
                            });
                        }
                    }
                }
                // The success reply passes the procedure's own code and message through. No
                // RecordCount is set here, so callers get only the list length.
                BO.ResponseStudent obj_RS = new BO.ResponseStudent
                {
                    responseCode = c, responseMessage = cm, responseObject = objStudentList
                };
                return obj_RS;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                // Every failure ends here, from a missing setting to a bad value in one row. Any
                // partly built list is dropped and responseObject is null.
                BO.ResponseStudent obj_RS = new BO.ResponseStudent{ responseCode = "0", responseMessage = ex.Message, responseObject = null};
                return obj_RS;
            }

        }

        /// <summary>
        /// Returns the full admission record for students filtered by branch, class, section and
        /// student id. The record includes parent, address, transport, fee group, branch letterhead
        /// and login fields.
        /// </summary>
        public BO.ResponseStudent GetStudentAdmissionDetail(BO.Student objStudent)
        {
            try
            {
                System.Collections.Hashtable objSettings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                dal.CommandExecutor objCommand = new dal.CommandExecutor((string)objSettings["ConnectionString"], true);
                string[] objDatatableName = { "StudentMaster" };
                DataSet objGetBO = new DataSet();
                dal.SpParameters objSP = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSP.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSP.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSP.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSP.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                objSP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                // The output name here is "@RMessage" with a capital M, and the read below uses
                // the same spelling. The two must change together.
                objSP.Add("@RMessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "studentadmissiondetails", objGetBO, objDatatableName, objSP);
                string c = Convert.ToString(objSP.GetOutputParamValue("@Rcode"));
                string cm = Convert.ToString(objSP.GetOutputParamValue("@RMessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (objGetBO != null)
                {
                    // Rows are mapped only when exactly one table comes back. Zero or several
                    // tables leave the list empty.
                    if (objGetBO.Tables.Count == 1)
                    {
                        foreach (DataRow dr in objGetBO.Tables[0].Rows)
                        {
                            // Guarded id columns turn DBNull into 0. Otherwise the value becomes
                            // text and is parsed, so a stored 12 becomes "12" and then 12. Guarded
                            // dates become null on DBNull, or else day-month-year text with
                            // two-digit day and month. ClassMasterId, IsActive, HaveAppacces,
                            // BranchId, CategoryId, TransportId, TerminalId and
                            // PermanentEducationNum use a bare Convert.ToInt32, so one null there
                            // fails the whole call. Password is set to null rather than read, so
                            // the response never carries a value for it.
                            objStudentList.Add(new BO.Student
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
                                FatherJob = Convert.ToString(dr["FatherJob"]),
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
                                UseTransport = Convert.ToString(dr["UseTransport"]),
                                UseCafeteria = Convert.ToString(dr["UseCafeteria"]),
                                BusNo = Convert.ToString(dr["BusNo"]),

                                SiblingName = Convert.ToString(dr["SiblingName"]),
                                SiblingClass = Convert.ToString(dr["SiblingClass"]),

                                BloodGroup = Convert.ToString(dr["BloodGroup"]),
                                SchoolLoginCode = Convert.ToString(dr["SchoolLoginCode"]),
                                Username = Convert.ToString(dr["Username"]),
                                Password = null,
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"]),
                                PermanentEducationNum = Convert.ToInt32(dr["PermanentEducationNum"]),
                            });
                        }
                    }
                }
                // RecordCount is taken from the first table's row count. If the procedure returns
                // no table at all, this indexing throws and the caller gets the code "0" reply
                // instead.
                BO.ResponseStudent obj_RS = new BO.ResponseStudent
                {
                    responseCode = c,
                    responseMessage = cm,
                    responseObject = objStudentList,
                    RecordCount = objGetBO.Tables[0].Rows.Count
                };
                return obj_RS;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                BO.ResponseStudent obj_RS = new BO.ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
                return obj_RS;
            }

        }


        /// <summary>
        /// Follows the same shape as the admission detail reader. It adds a hostel filter and
        /// returns hostel fields such as HostelNo and BlockName, plus parent and guardian image
        /// paths.
        /// </summary>
        public BO.ResponseStudent GetHostelStudentDetailForDashboard(BO.Student objStudent)
        {
            try
            {
                System.Collections.Hashtable objSettings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                dal.CommandExecutor objCommand = new dal.CommandExecutor((string)objSettings["ConnectionString"], true);
                string[] objDatatableName = { "StudentMaster" };
                DataSet objGetBO = new DataSet();
                dal.SpParameters objSP = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSP.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSP.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSP.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSP.Add("@StudentId", DbType.Int32, objStudent.StudentId, ParameterDirection.Input);
                // HostelNo from the request is sent as the string parameter @HostelId, so the
                // procedure receives the hostel number as text.
                objSP.Add("@HostelId", DbType.String, objStudent.HostelNo, ParameterDirection.Input);
                objSP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP.Add("@RMessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "GetHostelStudentDetailsForDashboard", objGetBO, objDatatableName, objSP);
                string c = Convert.ToString(objSP.GetOutputParamValue("@Rcode"));
                string cm = Convert.ToString(objSP.GetOutputParamValue("@RMessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (objGetBO != null)
                {
                    // As in the admission detail reader, rows are mapped only when exactly one
                    // table comes back.
                    if (objGetBO.Tables.Count == 1)
                    {
                        foreach (DataRow dr in objGetBO.Tables[0].Rows)
                        {
                            // Null handling matches the admission detail reader: guarded ids
                            // become 0 and DBNull dates become null. ClassMasterId, IsActive,
                            // BranchId and CategoryId must be non-null or the call fails. The
                            // image columns pass through as stored strings, with DBNull turned
                            // into an empty string.
                            objStudentList.Add(new BO.Student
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
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                ClassId = Convert.ToInt32(dr["ClassMasterId"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                BranchId = Convert.ToInt32(dr["BranchId"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                SectionId = dr["SectionId"] == DBNull.Value || dr["SectionId"] == null ? 0 : Convert.ToInt32(dr["SectionId"].ToString()),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                BankAccountNo = Convert.ToString(dr["ParentsAccountNumber"]),
                                AdmissionDate = dr["AdmissionDate"] == DBNull.Value || dr["AdmissionDate"] == null ? null : Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MM-yyyy"),
                                CategoryId = Convert.ToInt32(dr["CategoryId"]),
                                CategoryName = Convert.ToString(dr["CategoryName"]),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                FatherImage = Convert.ToString(dr["FatherImage"]),
                                MotherImage = Convert.ToString(dr["MotherImage"]),
                                GuardianImage1 = Convert.ToString(dr["GuardianImage1"]),
                                GuardianImage2 = Convert.ToString(dr["GuardianImage2"]),
                                HostelNo = Convert.ToString(dr["HostelNo"]),
                                SRNNo = Convert.ToString(dr["SRNNo"]),
                                SubCategory = Convert.ToString(dr["SubCategory"]),
                                BlockName = Convert.ToString(dr["BlockName"])
                            });
                        }
                    }
                }
                // RecordCount reads Tables[0] directly, so a procedure that returns no table ends
                // in the catch block.
                BO.ResponseStudent obj_RS = new BO.ResponseStudent
                {
                    responseCode = c,
                    responseMessage = cm,
                    responseObject = objStudentList,
                    RecordCount = objGetBO.Tables[0].Rows.Count
                };
                return obj_RS;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                BO.ResponseStudent obj_RS = new BO.ResponseStudent
                {
                    responseCode = "0",
                    responseMessage = ex.Message,
                    responseObject = null
                };
                return obj_RS;
            }

        }

        /// <summary>
        /// Returns the short set of fields used for an identity card (name, date of birth, contact,
        /// parents, admission number, photo, email and website) for the chosen class, section,
        /// branch and student.
        /// </summary>
        public BO.ResponseStudent GetDetailOfStudentForIdentityCard(BO.Student objStudent)
        {
            try
            {
                System.Collections.Hashtable objSettings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                dal.CommandExecutor objCommand = new dal.CommandExecutor((string)objSettings["ConnectionString"], true);
                string[] objDatatableName = { "StudentMaster" };
                DataSet objGetBO = new DataSet();
                dal.SpParameters objSP = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSP.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSP.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSP.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // StudentId is an integer on the request object, but it is sent here as a string
                // parameter.
                objSP.Add("@StudentId", DbType.String, objStudent.StudentId, ParameterDirection.Input);
                objSP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "dbo.GetDetailsForIdentityCard", objGetBO, objDatatableName, objSP);
                string c = Convert.ToString(objSP.GetOutputParamValue("@Rcode"));
                string cm = Convert.ToString(objSP.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (objGetBO != null)
                {
                    // Mapping happens only when exactly one table is returned. Otherwise the list
                    // stays empty.
                    if (objGetBO.Tables.Count == 1)
                    {
                        foreach (DataRow dr in objGetBO.Tables[0].Rows)
                        {
                            // DOB is taken with Convert.ToString instead of being reformatted. Its
                            // text therefore follows the procedure's output, or the current
                            // culture's default form if the column is a datetime. DBNull gives an
                            // empty string here, not null. No integer columns are read, so null
                            // values cannot make this mapping throw, though a missing column still
                            // would.
                            objStudentList.Add(new BO.Student
                            {
                                StudentName = Convert.ToString(dr["StudentName"]),
                                DOB = Convert.ToString(dr["dob"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),
                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                                EmailId = Convert.ToString(dr["EmailId"]),
                                WebsiteUrl = Convert.ToString(dr["WebsiteUrl"])
                            });
                        }
                    }
                }
                // No RecordCount is set, so callers get only the list length.
                BO.ResponseStudent obj_RS = new BO.ResponseStudent
                {
                    responseCode = c,
                    responseMessage = cm,
                    responseObject = objStudentList
                };
                return obj_RS;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                BO.ResponseStudent obj_RS = new BO.ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
                return obj_RS;
            }

        }

        /// <summary>
        /// Adds a student from just a name, class, section and branch. No rows are read back, and
        /// the outcome is known only from the output code and message.
        /// </summary>
        public BO.ResponseStudent SaveStudentNewforgsm(BO.Student objStudent)
        {
            BO.ResponseStudent obj_RS = null;
            try
            {
                System.Collections.Hashtable objSettings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                dal.CommandExecutor objCommand = new dal.CommandExecutor((string)objSettings["ConnectionString"], true);
                string[] objDatatableName = { "StudentMaster" };
                DataSet objGetBO = new DataSet();
                dal.SpParameters objSP = new dal.SpParameters(dal.RdbmsType.SqlServer);

                objSP.Add("@StudentName", DbType.String, objStudent.StudentName, ParameterDirection.Input);
                objSP.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSP.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSP.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);

                objSP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                // ExecuteDBQuery runs the procedure for its effect alone. Success or failure
                // reaches the caller only through @Rcode and @Rmessage, or through an exception.
                objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "SP_AddStudentNewforgsm", objSP);
                string c = Convert.ToString(objSP.GetOutputParamValue("@Rcode"));
                string cm = Convert.ToString(objSP.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                // The response list holds one BO.Student with default values. Callers therefore
                // get a one-element list on success, even though no student data comes back.
                objStudentList.Add(new BO.Student
                {

                });
                obj_RS = new BO.ResponseStudent();
                obj_RS.responseCode = c;
                obj_RS.responseMessage = cm;
                obj_RS.responseObject = objStudentList;
            }
            catch (Exception ex)
            {
                obj_RS = new BO.ResponseStudent();
                obj_RS.responseCode = "0";
                obj_RS.responseMessage = ex.Message;
                obj_RS.responseObject = null;
                return obj_RS;
            }
            // Reached only on success, because the catch block returns its own reply first.
            return obj_RS;
        }

        /// <summary>
        /// Lists admissions for a class, section and branch. The list can be bounded by from and to
        /// dates given as day-month-year text.
        /// </summary>
        public BO.ResponseStudent GetAdmissionReport(BO.Student objStudent)
        {
            try
            {
                System.Collections.Hashtable objSettings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                dal.CommandExecutor objCommand = new dal.CommandExecutor((string)objSettings["ConnectionString"], true);
                string[] objDatatableName = { "StudentMaster" };
                DataSet objGetBO = new DataSet();
                dal.SpParameters objSP = new dal.SpParameters(dal.RdbmsType.SqlServer);
                objSP.Add("@ClassId", DbType.Int32, objStudent.ClassId, ParameterDirection.Input);
                objSP.Add("@SectionId", DbType.Int32, objStudent.SectionId, ParameterDirection.Input);
                objSP.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                // A from-date is sent only when text is present. An empty string and null are
                // treated the same way.
                if (!String.IsNullOrEmpty(objStudent.FromDate))
                {
                    // ParseExact with the invariant culture accepts only the exact "dd-MM-yyyy"
                    // shape. A one-digit day such as "7-..." throws FormatException, which the
                    // catch reports as code "0".
                    DateTime hdt = DateTime.ParseExact(objStudent.FromDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // The parsed value is rewritten with the year first, so dd, MM and yyyy are
                    // reordered into "yyyy-MM-dd" text for the procedure.
                    string hrdate = hdt.ToString("yyyy-MM-dd");
                    objSP.Add("@FromDate", DbType.String, hrdate, ParameterDirection.Input);
                }
                else
                {
                    // A missing from-date is sent as DBNull, and the procedure decides how an
                    // absent bound is treated.
                    objSP.Add("@FromDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                }
                // The to-date follows the same rules: exact "dd-MM-yyyy" input, reordered to
                // "yyyy-MM-dd", or DBNull when empty.
                if (!String.IsNullOrEmpty(objStudent.ToDate))
                {
                    DateTime hdt = DateTime.ParseExact(objStudent.ToDate, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    string hrdate = hdt.ToString("yyyy-MM-dd");
                    objSP.Add("@ToDate", DbType.String, hrdate, ParameterDirection.Input);
                }
                else
                {
                    objSP.Add("@ToDate", DbType.String, System.DBNull.Value, ParameterDirection.Input);
                }

                objSP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);
                objCommand.ExecuteDataSet(CommandType.StoredProcedure, "GetAdmissionReport", objGetBO, objDatatableName, objSP);
                string c = Convert.ToString(objSP.GetOutputParamValue("@Rcode"));
                string cm = Convert.ToString(objSP.GetOutputParamValue("@Rmessage"));
                List<BO.Student> objStudentList = new List<BO.Student>();
                if (objGetBO != null)
                {
                    // Only a result with exactly one table is mapped.
                    if (objGetBO.Tables.Count == 1)
                    {
                        foreach (DataRow dr in objGetBO.Tables[0].Rows)
                        {
                            // AdmissionDate uses "dd-MMM-yyyy" here, which gives an abbreviated
                            // month name from the current culture, so month 3 renders as "Mar"
                            // under an English culture. StudentMasterId and IsActive have no
                            // DBNull guard and must be non-null.
                            objStudentList.Add(new BO.Student
                            {
                                StudentId = Convert.ToInt32(dr["StudentMasterId"]),
                                StudentName = Convert.ToString(dr["StudentName"]),
                                AddressLine1 = Convert.ToString(dr["AddressLine1"]),
                                AddressLine2 = Convert.ToString(dr["AddressLine2"]),
                                MobileNo1 = Convert.ToString(dr["MobileNo1"]),
                                MobileNo2 = Convert.ToString(dr["MobileNo2"]),

                                FatherName = Convert.ToString(dr["FatherName"]),
                                MotherName = Convert.ToString(dr["MotherName"]),
                                ClassName = Convert.ToString(dr["ClassMasterName"]),
                                IsActive = Convert.ToInt32(dr["IsActive"]),
                                BranchName = Convert.ToString(dr["BranchName"]),
                                Section = Convert.ToString(dr["SectionName"]),
                                RollNo = Convert.ToString(dr["RollNo"]),
                                AdmissionNo = Convert.ToString(dr["AdmissionNumber"]),
                                AadharNumber = Convert.ToString(dr["AadharNumber"]),
                                AdmissionDate = dr["AdmissionDate"] == System.DBNull.Value || dr["AdmissionDate"] == null ? null : Convert.ToDateTime(dr["AdmissionDate"]).ToString("dd-MMM-yyyy"),
                                AdmissionStatus = Convert.ToString(dr["AdmissionStatus"]),
                                ImagePath = Convert.ToString(dr["ImagePath"]),
                            });
                        }
                    }
                }
                // No RecordCount is set for this report.
                BO.ResponseStudent obj_RS = new BO.ResponseStudent
                {
                    responseCode = c,
                    responseMessage = cm,
                    responseObject = objStudentList,
                };
                return obj_RS;
            }
            catch (Exception ex)
            {
                StackTrace trace = new StackTrace();
                BO.ResponseStudent obj_RS = new BO.ResponseStudent { responseCode = "0", responseMessage = ex.Message, responseObject = null };
                return obj_RS;
            }

        }


        /// <summary>
        /// Saves one month's salary figures for a list of staff in a single call. The rows go as a
        /// table-valued parameter, together with branch, month, session and the creating user.
        /// </summary>
        public BO.ResponseStudent SalaryStaffDetailsForModel(BO.Student objStudent)
        {
            BO.ResponseStudent obj_RS = null;
            try
            {
                System.Collections.Hashtable objSettings = (System.Collections.Hashtable)System.Web.HttpContext.Current.Application["Setting"];
                dal.CommandExecutor objCommand = new dal.CommandExecutor((string)objSettings["ConnectionString"], true);
                string[] objDatatableName = { "Question" };
                DataSet objGetBO = new DataSet();

                // Columns added by name alone are string-typed, so each salary figure is stored in
                // this table as text when its row is added.
                System.Data.DataTable objdt = new System.Data.DataTable();

                // Column order matters. SqlClient maps table-valued parameter columns by position,
                // not by name, so this sequence must match the SQL table type and the value order
                // in Rows.Add below.
                objdt.Columns.Add("StaffId");
                objdt.Columns.Add("NameOfEmpDesignation");
                objdt.Columns.Add("StaffType");
                objdt.Columns.Add("LWOP");
                objdt.Columns.Add("EmpId");
                objdt.Columns.Add("Rate");
                objdt.Columns.Add("Period");
                objdt.Columns.Add("BasicConsolePay");
                objdt.Columns.Add("GradePay");
                objdt.Columns.Add("DA");
                objdt.Columns.Add("HRA");
                objdt.Columns.Add("MedicalAll");
                objdt.Columns.Add("GrossSalary");
                objdt.Columns.Add("ProvidentFund");
                objdt.Columns.Add("ESI");
                objdt.Columns.Add("ContToCoronaFund");
                objdt.Columns.Add("IncomeTax");
                objdt.Columns.Add("TDeduction");
                objdt.Columns.Add("NetSalary");
                objdt.Columns.Add("OtherAllowance");
                objdt.Columns.Add("Adv");

                // A null StaffSalaryDetail list throws here and is reported as code "0". An empty
                // list sends an empty table. Each entry adds one row of 21 values in the column
                // order above.
                foreach (var slists in objStudent.StaffSalaryDetail)
                {
                    objdt.Rows.Add(slists.StaffId, slists.NameOfEmpDesignation, slists.StaffType, slists.LWOP, slists.EmpId, slists.Rate, slists.Period, slists.BasicConsolePay, slists.GradePay, slists.DA, slists.HRA, slists.MedicalAll, slists.GrossSalary, slists.ProvidentFund,
                        slists.ESI, slists.ContToCoronaFund, slists.IncomeTax, slists.TDeduction, slists.NetSalary, slists.OtherAllowance, slists.Adv);
                }
                dal.SpParameters objSP = new dal.SpParameters(dal.RdbmsType.SqlServer);

                // AddSQL with SqlDbType.Structured is used because a table-valued parameter has no
                // DbType equivalent for the plain Add overload.
                objSP.AddSQL("@SalaryDetails", SqlDbType.Structured, objdt, ParameterDirection.Input);
                objSP.Add("@BranchId", DbType.Int32, objStudent.BranchId, ParameterDirection.Input);
                objSP.Add("@MonthId", DbType.Int32, objStudent.MonthId, ParameterDirection.Input);
                objSP.Add("@Session", DbType.String, objStudent.Session, ParameterDirection.Input);
                // InsertedUserID from the request is sent as @CreatedBy.
                objSP.Add("@CreatedBy", DbType.Int32, objStudent.InsertedUserID, ParameterDirection.Input);

                objSP.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
                objSP.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

                // Runs without a result set, so the outcome comes back only through the two output
                // parameters.
                objCommand.ExecuteDBQuery(CommandType.StoredProcedure, "Fee.SalaryStaffDetailsForModel", objSP);

                string c = Convert.ToString(objSP.GetOutputParamValue("@Rcode"));
                string cm = Convert.ToString(objSP.GetOutputParamValue("@Rmessage"));

                // On success only the procedure's code and message are returned, and
                // responseObject stays null.
                obj_RS = new BO.ResponseStudent();
                obj_RS.responseCode = c;
                obj_RS.responseMessage = cm;
                obj_RS.responseObject = null;
            }
            catch (Exception ex)
            {
                obj_RS = new BO.ResponseStudent();
                obj_RS.responseCode = "0";
                obj_RS.responseMessage = ex.Message;
                obj_RS.responseObject = null;
                return obj_RS;
            }
            return obj_RS;
        }
    }
}
